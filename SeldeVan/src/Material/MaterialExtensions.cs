/*
 * Copies fields between key and key-point models and their DTOs in both directions. Each method
 * fills the target passed in, or a new one when none is given, and returns it. Only Name, Location
 * and either Width/Height or LocationType are copied, so Id, Sort, Mode, KeyId and Tolerance keep
 * the target's values. A null source throws NullReferenceException.
 */
using SeldeVan.Material.Dto;

namespace SeldeVan.Material
{
    public static class MaterialExtensions
    {
        public static KeyItem ToKeyItem(this KeyItemDto item, KeyItem keyItem = null)
        {
            // Passing an existing KeyItem updates it in place and keeps its Id.
            keyItem = keyItem ?? new KeyItem();

            keyItem.Name = item.Name;
            keyItem.Location = item.Location;
            keyItem.Width = item.Width;
            keyItem.Height = item.Height;
            return keyItem;
        }
        public static KeyItemDto ToKeyItemDto(this KeyItem item, KeyItemDto itemDto = null)
        {
            itemDto = itemDto ?? new KeyItemDto();

            itemDto.Name = item.Name;
            itemDto.Location = item.Location;
            itemDto.Width = item.Width;
            itemDto.Height = item.Height;
            return itemDto;
        }
        public static KeyPointItem ToKeyPointItem(this KeyPointItemDto item, KeyPointItem keyPointItem = null)
        {
            keyPointItem = keyPointItem ?? new KeyPointItem();
            keyPointItem.Name = item.Name;
            keyPointItem.Location = item.Location;
            keyPointItem.LocationType = item.LocationType;
            return keyPointItem;
        }
        public static KeyPointItemDto ToKeyPointItemDto(this KeyPointItem item, KeyPointItemDto itemDto = null)
        {
            itemDto = itemDto ?? new KeyPointItemDto();

            itemDto.Name = item.Name;
            itemDto.Location = item.Location;
            itemDto.LocationType = item.LocationType;
            return itemDto;
        }
    }

}
