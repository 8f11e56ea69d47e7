/*
 * Shared constants for the ROI canvas: a view scale factor, the names of the key item, key point,
 * key line and key base layers, identifiers for the pan, selection and creator tools, and a
 * minimum drag size.
 */
namespace SeldeVan.Common
{
    public class RoiCanvasConst
    {
        public const float ViewScale = 4.0f;
        public const string RoiKeyLayerName = "layer_keyItem";
        public const string RoiKeyPointLayerName = "layer_keyPoint";
        public const string RoiKeyLineLayerName = "layer_keyLinePoint";
        public const string RoiKeyBasePlantLayerName = "layer_keyBasePlant";
        public const string PanTool = "PanTool";
        public const string RegionSelectedTool = "RegionSelectionTool";
        public const string RectObjectCreatorTool = "RectObjectCreator";
        public const string KeyBaseCreatorTool = "KeyBaseCreator";
        public const string KeyCreatorTool = "KeyCreator";
        public const string KeyPointCreatorTool = "KeyPointCreator";
        public const int MinDragSize = 5;
    }
}
