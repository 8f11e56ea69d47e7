/*
 * Holds an editable copy of a keyboard key's name, position and size, plus a list of point DTOs;
 * only Location raises PropertyChanged, and only when the new point differs.
 */
using Keyboard.Material;
using Keyboard.Material.PropertyConverter;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using SeldeVan.Annotations;

namespace SeldeVan.Material.Dto;

public class KeyItemDto:INotifyPropertyChanged
{
    private PointF _location;
    public string Name { get; set; }
 
    public PointF Location
    {
        get => _location;
        set
        {
            // Same point returns early, so no event fires.
            if (value.Equals(_location))
                return;
            _location = value;
            OnPropertyChanged();
        }


    }

    public float Width { get; set; }

    public float Height { get; set; }
    public List<KeyPointItemDto> Points { get; set; } = new List<KeyPointItemDto>();

    public KeyItemDto()
    {
        
    }
    /// <summary>
    /// Copies the scalar fields only; Points stays empty and must be filled separately, and a null
    /// item throws.
    /// </summary>
    public KeyItemDto(KeyItem item)
    {
        Name = item.Name;
        Location = item.Location;
        Width = item.Width;
        Height = item.Height;

    }
    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
