/*
 * Defines the point and plane-factor structs used by the height analysis, and the LMI scan type.
 * Its constructors take name and orientation from a step, copy a saved scan, or load a file.
 */
using SeldeVan.Material;
using System;
using SeldeVan._3D;


namespace SeldeVan.Scan3D
{
    public struct Data3dStruct
    {
        /// <summary>
        /// X坐标，单位MM
        /// </summary>
        public float X { get; set; }

        /// <summary>
        /// Y坐标，单位MM
        /// </summary>
        public float Y { get; set; }

        /// <summary>
        /// Z坐标，单位MM
        /// </summary>
        public float Z { get; set; }
    }

    /// <summary>
    /// Coefficients of the plane A·x + B·y + C·z + D = 0, from which GetZHeight derives the base
    /// height.
    /// </summary>
    public struct Data3dPlaneFactorStruct
    {
        public float A { get; set; }

        public float B { get; set; }

        public float C { get; set; }

        public float D { get; set; }
        
        /// <summary>
        /// Writes each coefficient with four decimals, separated by commas.
        /// </summary>
        public override string ToString()
        {
            return $"{A:f4},{B:f4},{C:f4},{D:f4}";
        }
    }
    
    public class LMI3DData : Base3DScanData
    {
        public LMI3DData()
        { }

        public const string LmiDataNamePrefix = "lmi";

        public LMI3DData(SeldeVanStepItem stepItem)
        {
            if (stepItem == null) return;
            // Step index 3 gives the name "lmi3", which then prefixes both save file names.
            Name = $"{LmiDataNamePrefix}{stepItem.Index}";
            Rotate90 = stepItem.Rotate90;
            H_Flip = stepItem.H_Flip;
            V_Flip = stepItem.V_Flip;
        }

        public LMI3DData(Scan3DDataSimple data)
        {
            if (data == null) return;
            Name = data.Name;
            // Takes the same array as data.Data rather than copying it.
            ZData = data.Data;
            Width = data.Width;
            Height = data.Height;
            ZResolution = data.Resolution;
            Rotate90 = data.Rotate90;
            H_Flip = data.H_Flip;
            V_Flip = data.V_Flip;
        }

        public LMI3DData(string fileName) : base(fileName)
        {
        }
    }
}
