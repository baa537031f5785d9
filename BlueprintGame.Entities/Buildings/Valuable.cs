/*
 * Describes a valuable item with a type, a quality and a value.
 */
using System;
using BlueprintGame.ResLib.Constants;
using BlueprintGame.ResLib.Enums;
using Core.Common;

namespace BlueprintGame.Entities.Buildings
{
    [Serializable]
    public class Valuable : Secretable
    {
        public Quality Quality { get; set; }
        public ValuableType ValuableType { get; set; }
        public int Value { get; set; }

        public override string GetSecretInfo()
        {
            // The estimate comes from a lookup keyed by the item's Level and Quality together. It
            // is then formatted with ToCurrency.
            return ValuableType + " worth about " + GameConstants.ValueByQuality[(Level, Quality)].ToCurrency();
        }
    }
}
