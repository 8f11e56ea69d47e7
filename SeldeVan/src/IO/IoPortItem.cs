namespace SeldeVan.IO
{
    /// <summary>
    /// A port whose level changed in one poll of the IO monitor. Mode 0 input, 1 output.
    /// </summary>
    public class IoPortItem
    {
        public int Port { get; set; }

        public int Mode { get; set; }

        public int ExtendCardNo { get; set; }

        public int Level { get; set; }

        public override string ToString() => $"M{Mode}_P{Port}_E{ExtendCardNo}={Level}";
    }
}
