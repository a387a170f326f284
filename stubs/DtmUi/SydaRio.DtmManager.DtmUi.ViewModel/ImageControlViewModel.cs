// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): an image, from a file path or a resource id.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class ImageControlViewModel : ControlViewModel
    {
        private string _actionId;
        private int _height;
        private int _width;
        private string _imagePath;
        private string _resourceId;

        public string ActionId { get => _actionId; set => SetProperty(ref _actionId, value, "ActionId"); }

        public int Height { get => _height; set => SetProperty(ref _height, value, "Height"); }

        public int Width { get => _width; set => SetProperty(ref _width, value, "Width"); }

        public string ImagePath { get => _imagePath; set => SetProperty(ref _imagePath, value, "ImagePath"); }

        public string ResourceId { get => _resourceId; set => SetProperty(ref _resourceId, value, "ResourceId"); }
    }
}
