namespace SeldeVan.Forms { public partial class FrmMaterialManager { private void InitializeComponent() { } } }
