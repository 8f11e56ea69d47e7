using System.ComponentModel;

namespace SeldeVan.Material.Dto;

/// <summary>
/// A row of the statistics panel's key table: a key's verdict, its tilt, centre height and the
/// heights of its first four points.
/// </summary>
public class KeyResultDto
{
    [Browsable(false)]
    public string Id { get; set; }

    public string Name { get; set; }

    public bool IsNG { get; set; }

    public float MaxTilt { get; set; }

    public float Center { get; set; }

    public float Z1 { get; set; }

    public float Z2 { get; set; }

    public float Z3 { get; set; }

    public float Z4 { get; set; }
}
