using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using Keyboard.Material.Component;
using Keyboard.Material.PropertyConverter;
using SeldeVan.Annotations;

namespace SeldeVan.Material.Dto;

[TypeConverter(typeof(SorterObjectConverter))]
public class KeyPointItemDto:INotifyPropertyChanged
{
    private string _name;
    private Keyboard.Material.Component.ToleranceRange _tolerance;
    private PointF _location;
    /// <summary>
    /// 点位名称
    /// </summary>
    public string Name
    {
        get => _name;
        set
        {
            if (value == _name)
                return;
            _name = value;
            OnPropertyChanged();
        }
    }
    /// <summary>
    /// 点位类型
    /// </summary>
    public PointLocation LocationType { get; set; }
    /// <summary>
    /// 点位信息
    /// </summary>
    [TypeConverter(typeof(PointFConverter))]
    public PointF Location
    {
        get => _location;
        set
        {
            // Skips the change event when the point is equal, so bound views are not refreshed for
            // nothing.
            if (value.Equals(_location))
                return;
            _location = value;
            OnPropertyChanged();
        }
  

    }
    /// <summary>
    /// 公差设定
    /// </summary>
    [TypeConverter(typeof(SorterObjectConverter))]
    public ToleranceRange Tolerance
    {
        get => _tolerance;
        set 
        {
            // Equals(object, object) also covers a null current or incoming range without throwing
            // on the left side.
            if (Equals(value, _tolerance)) 
                return;
            // ToleranceValue is refreshed before the field, only when the range differs by Equals;
            // a null range clears it.
            ToleranceValue = value?.ToString();
            _tolerance = value;
            OnPropertyChanged();
        }

    }

    /// <summary>
    /// Hidden from property grids; it holds the text form of Tolerance and is kept in step only
    /// through the Tolerance setter.
    /// </summary>
    [Browsable(false)]
    public string ToleranceValue { get; set; }

    public KeyPointItemDto()
    {
        
    }
    /// <summary>
    /// Tolerance is set through its setter so ToleranceValue is filled; a null item throws.
    /// </summary>
    public KeyPointItemDto(KeyPointItem item)
    {
        Name = item.Name;
        Tolerance = item.Tolerance;
        Location = item.Location;
        LocationType = item.LocationType;
    }
    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
