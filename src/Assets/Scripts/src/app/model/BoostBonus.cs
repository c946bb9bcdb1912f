/*
 * A serializable WheelBonus specialised for BoostType, adding nothing to its base.
 */
using System;
using Assets.Scripts.src.app.ui.Boosts;

namespace Assets.Scripts.src.app.model
{
    [Serializable]
    public class BoostBonus : Assets.NordeDor.Unity.Framework.GameModels.WheelBonus<BoostType>
    {
        public BoostBonus() : base()
        {
            
        }
    }
}
