/*
 * Loads the game configuration for a company. Init reads the stored config and replaces it with
 * the built-in offline config when that has a higher Version. When TimeManager reports the stored
 * check time expired, Init requests the config URL in a coroutine. The reply is decoded by
 * Decrypt, verified against its embedded SHA-256 checksum, parsed as JSON, and adopted only if its
 * Version is higher. Every adoption goes through SaveToPlayerPrefs, which stores the config and
 * dispatches CurrentServerConfigChanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using System;
using System.Security.Cryptography;
using System.Text;
using Assets.NordeDor.Unity.Framework.GameModels.server;
using Assets.NordeDor.Unity.Framework.Constants;
using strange.extensions.signal.impl;
using Assets.Main.src.app.utils.timeManager;
using Assets.Main.src.app.storage;
using Assets.NordeDor.Unity.Framework.GameModels;
using Assets.Main.src.app.components;

namespace Assets.NordeDor.Unity.Framework.MonoBehaviours
{

    public class ServerModel : MonoBehaviour
    {
        /// <summary>
        /// Storage key template in which {0} is the company, so each company keeps its own saved
        /// config.
        /// </summary>
        public const string CurrentServerConfigName = "CurrentServerConfig_{0}";
        /// <summary>
        /// The placeholders take the app version and the company.
        /// </summary>
        private string ServerURL = "http://config.example/tictactoe/serverConfigv2.php?v={0}&company={1}";

        /// <summary>
        /// Every Awake overwrites this, so the most recently awoken ServerModel is the Instance.
        /// </summary>
        public static ServerModel Instance;

        public ServerConfingVO CurrentServerConfig;

        /// <summary>
        /// Dispatched after every save, including the save made when the offline config wins.
        /// </summary>
        public Signal CurrentServerConfigChanged = new Signal();

        void Awake()
        {
            Instance = this;
            
            DontDestroyOnLoad(transform.gameObject);
            
        }

        public Company _CurrentCompany;
        /// <summary>
        /// Storage key for a UTC time written after each verified reply, 15 seconds after that
        /// moment. The key is shared by all companies.
        /// </summary>
        private static string LastCheckTime = "LastCheckTime";

        public void Init(Company comapny)
        {
            _CurrentCompany = comapny;

            Log.Debug("Server Model Company " + _CurrentCompany);

            // A missing stored config becomes a new ServerConfingVO, whose default Version then
            // decides whether the offline config replaces it.
            CurrentServerConfig = SimpleLocalStorage.Get<ServerConfingVO>(string.Format(CurrentServerConfigName, _CurrentCompany));
            if (CurrentServerConfig == null)
            {
                CurrentServerConfig = new ServerConfingVO();
            }
            // Built-in fallback config. Giving it a Version above the stored one makes it replace
            // the stored config on the next Init.
            ServerConfingVO offlineConfig = JsonConvert.DeserializeObject<ServerConfingVO>(@"{'Version':78,'AppVersionRequired':32,'ShowUpdateMessage':false,'UpdateMessage':'- minor bug fixes \n- added multiplayer','CrossPromoConfig':{'Enabled':false,'MaxImpressionOnSession':5,'MaxImpressionTotal':30,'ShowFromSession':10,'EnabledSessionStart':0.0,'EnabledSessionEnd':0.0,'EnabledInGame':0.0,'OverrideCrossPromoPackageName':'','Types':null},'AdsConfig':{'AppLovinInterestAdsOnOff':false,'FullscreenAdsTimeout':60,'ExitAddTimeout':10 , '_InterestsPriority': [{'_Network':'AdMob', '_Type':'PriorityInterest', '_Priority':1 }, {'_Network':'AppLovin', '_Type':'Interest', '_Priority':2 }, {'_Network':'UnityAds', '_Type':'Interest', '_Priority':3 }, {'_Network':'AdColony', '_Type':'Interest', '_Priority':4 }, {'_Network':'AdMob', '_Type':'Interest', '_Priority':5 }], '_RewardedVideoPriority':['AppLovin', 'AdColony', 'UnityAds','AdMob']}, 'MultiplayerConfig':{'EnableQuickGameMultiplayer':true, 'EnableHostGameMultiplayer':true, 'RewardForGameWon':5,'PenaltyForGameLose':2}}");

            if (offlineConfig.Version > CurrentServerConfig.Version)
            {
                CurrentServerConfig = offlineConfig;
                SaveToPlayerPrefs();

            }

            // With no stored time, the current UTC time is passed to IsExpirated.
            DateTimeSerializeVO lastCheckTimeo = SimpleLocalStorage.Get<DateTimeSerializeVO>(LastCheckTime);
            if (lastCheckTimeo == null)
            {
                lastCheckTimeo = new DateTimeSerializeVO();
                lastCheckTimeo.DateTime = System.DateTime.UtcNow;
            }
            bool shouldCheckOnline = TimeManager.IsExpirated(lastCheckTimeo.DateTime);
            if (shouldCheckOnline)
            {
                // The request goes out only when the check is due; otherwise the stored or offline
                // config stands.
                string url = string.Format(ServerURL, ServerConstants.APP_VERSION, _CurrentCompany);
                
                WWW www = new WWW(url);
                StartCoroutine(WaitForServerRequest(www));

                
            }          

        }
        IEnumerator WaitForServerRequest(WWW www)
        {
            // Yielding the WWW resumes once the download ends. An error is only logged and leaves
            // the config unchanged, and the WWW is disposed in both cases.
            yield return www;

            if (www.error == null)
            {
                DecodeServerResponse(www.text);
            }

            else
            {
                Log.Debug(www.error);
            }
            www.Dispose();
        }
        void DecodeServerResponse(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                Debug.LogError("DecodeServerResponse string.IsNullOrEmpty(value)");
                return;
            }

            string decript = Decrypt(value, "");
            // Decrypt returns the text false when the checksum fails, and that leaves both the
            // config and the stored check time unchanged.
            if (decript == "false")
            {
                //if fail leave offline config
                return;
            }
            ServerConfingVO onlineConfig = JsonConvert.DeserializeObject<ServerConfingVO>(decript);

            // Only a strictly higher Version is adopted, so a reply with an equal Version changes
            // nothing.
            if (onlineConfig.Version > CurrentServerConfig.Version)
            {
                CurrentServerConfig = onlineConfig;
                SaveToPlayerPrefs();
            }


            DateTimeSerializeVO lastCheckTimeo = new DateTimeSerializeVO();
            // Written after every verified reply, even when its Version was not newer.
            lastCheckTimeo.DateTime = System.DateTime.UtcNow.Add(System.TimeSpan.FromSeconds(15d));
            SimpleLocalStorage.Set(LastCheckTime, lastCheckTimeo);
            
        }




        /// <summary>
        /// Stores the config under the company's key and then notifies listeners. The key uses
        /// _CurrentCompany, so Init must have set it first.
        /// </summary>
        public void SaveToPlayerPrefs()
        {
            SimpleLocalStorage.Set(string.Format(CurrentServerConfigName, _CurrentCompany), CurrentServerConfig);

            Log.Debug(string.Format(CurrentServerConfigName, _CurrentCompany) + " saved \n" + CurrentServerConfig);
            CurrentServerConfigChanged.Dispatch();
        }
        /// <summary>
        /// The input holds three parts: the first keyl*2 characters encode a message key of keyl
        /// characters, the next 64 are a hex SHA-256 checksum, and the rest is the payload. Every
        /// character is a base-keyl digit given by its index in the alphabet, and each pair of
        /// digits forms one value. So the input must be at least keyl*2+64 characters long, and the
        /// payload must have an even length.
        /// </summary>
        public string Decrypt(string sstring, string key)
        {

            string result = string.Empty;
            List<char> keys = new List<char>("e7NjchMCEGgTpsx3mKXbVPiAqn8DLzWo_6.tvwJQ-R0OUrSak954fd2FYyuH~1lIBZ".ToCharArray());
            int keyl = keys.Count;
            // Character codes of the hex SHA-256 of key, reused in a cycle while the message key
            // is decoded.
            List<char> prek = new List<char>(sha256_hash(key).ToCharArray());
            List<char> str = new List<char>(sstring.Substring(keyl * 2 + 64).ToCharArray());
            List<char> str64 = new List<char>(sstring.Substring(0, keyl * 2).ToCharArray());

            List<char> ori = new List<char>();
            string checksum = sstring.Substring(keyl * 2, 64);
            for (int i = 0; i < keyl * 2; i += 2)
            {
                // A pair decodes as index(first)*keyl + index(second) minus the hash character at
                // i/2 mod 64. For example, indexes 2 and 5 give 2*keyl+5 minus that character's
                // code.
                int letter = keys.IndexOf(str64[i]) * keyl;
                letter += keys.IndexOf(str64[i + 1]);
                letter -= prek[(int)Math.Floor(i / 2.0) % prek.Count];
                ori.Add((char)letter);
            }
            string cs = string.Empty;
            for (int i = 0; i < str.Count; i += 2)
            {



                int letter = keys.IndexOf(str[i]) * keyl;
                letter += keys.IndexOf(str[i + 1]);
                // Each payload value is shifted back by the message-key character at i/2 mod keyl,
                // so the message key repeats every keyl values.
                letter -= ori[(int)Math.Floor(i / 2.0) % keyl];
                // Appends the decimal number, not the character, so values 123 and 45 are hashed
                // as the text 12345.
                cs += letter;
                result += (char)letter;


            }

            // A mismatch returns the text false, which the caller treats as failure.
            if (checksum != sha256_hash(cs))
            {
                return "false";
            }
            return result;
        }

        /// <summary>
        /// Returns the lowercase hex digest of the UTF-8 bytes, always 64 characters; Decrypt
        /// relies on that length.
        /// </summary>
        public string sha256_hash(string value)
        {
            StringBuilder Sb = new StringBuilder();

            using (SHA256 hash = SHA256Managed.Create())
            {
                Encoding enc = Encoding.UTF8;
                byte[] result = hash.ComputeHash(enc.GetBytes(value));

                foreach (byte b in result)
                    Sb.Append(b.ToString("x2"));
            }

            return Sb.ToString();
        }

    }

}
