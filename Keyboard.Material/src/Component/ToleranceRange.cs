
namespace Keyboard.Material.Component
{
    /// <summary>
    /// A nominal value (Standard) with the allowed deviation from it: a measured value v is given as
    /// its offset v - Standard (GetOffsetValue), and an offset below ToleranceLowerLimit or above
    /// ToleranceUpperLimit is NG. A range with Standard or a limit unset is always NG.
    /// </summary>
    public class ToleranceRange
    {
        public ToleranceType Type { get; set; }

        public float? Standard { get; set; }

        public float? ToleranceLowerLimit { get; set; }

        public float? ToleranceUpperLimit { get; set; }

        public float GetOffsetValue(float value) => value - (Standard ?? 0f);

        public bool IsNG(float offsetValue) =>
            Standard == null || ToleranceLowerLimit == null || ToleranceUpperLimit == null ||
            offsetValue < ToleranceLowerLimit || offsetValue > ToleranceUpperLimit;

        /// <summary>
        /// Takes the standard and both limits of another range; Type is kept.
        /// </summary>
        public void Replace(ToleranceRange range)
        {
            Standard = range.Standard;
            ToleranceLowerLimit = range.ToleranceLowerLimit;
            ToleranceUpperLimit = range.ToleranceUpperLimit;
        }

        public override string ToString() => $"{Standard}({ToleranceLowerLimit}~{ToleranceUpperLimit})";
    }
}
