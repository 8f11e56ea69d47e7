using Keyboard.Material.Data;
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace SeldeVan.Material
{
    /// <summary>
    /// A base plane region: its centre height takes part in the fit of the plane that key heights
    /// are measured from.
    /// </summary>
    public class KeyBasePlaneItem : KeyObjectData
    {
        [Browsable(false)]
        public string Id { get; set; } = Guid.NewGuid().ToString("N");

        [Browsable(false), JsonIgnore]
        public float X => Location.X;

        [Browsable(false), JsonIgnore]
        public float Y => Location.Y;
    }
}
