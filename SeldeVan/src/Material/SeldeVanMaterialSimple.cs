/*
 * The name, code and IO port of one recipe, as kept in MaterialManager's data.json index.
 */
using SeldeVan._3D;
using SeldeVan.Scan3D;
using Newtonsoft.Json;

namespace SeldeVan.Material
{
    public class SeldeVanMaterialSimple
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public int IoPort { get; set; }
    }
}
