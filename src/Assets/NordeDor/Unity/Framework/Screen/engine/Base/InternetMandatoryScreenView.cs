/*
 * Screen view base that shows a no-internet panel and stops the view's coroutines whenever
 * InternetChecker reports no connection. When the connection returns it calls the subclass's
 * RefreshConnection.
 */
using Assets.External_Assets.Utils;
using UnityEngine;


namespace Assets.NordeDor.Unity.Framework.Screen.engine.Base
{
    public abstract class InternetMandatoryScreenView : FadeableScreenView
    {

        public GameObject _NoInternetPanel;

        public override void Init(params object[] initParams)
        {
            base.Init(initParams);
            // Init checks the status once; later changes arrive through CheckInternet, which Start
            // registers.
            _NoInternetPanel.SetActive(!InternetChecker.Instance.IsInternetAvailable);
            if (!InternetChecker.Instance.IsInternetAvailable)
                StopAllCoroutines();
        }

        protected override void Start()
        {
            InternetChecker.Instance.CHANGE_STATUS.AddListener(CheckInternet);
            Log.Debug("Check internet set");
        }


        public void CheckInternet(bool internetAvaliable)
        {
            _NoInternetPanel.SetActive(!internetAvaliable);
            if (!internetAvaliable)
                StopAllCoroutines();
            else
                RefreshConnection();
        }

        public abstract void RefreshConnection();
    }
}
