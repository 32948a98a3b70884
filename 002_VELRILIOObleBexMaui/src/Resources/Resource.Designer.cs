namespace VELRILIO.ObleBex.App {
    public class Resource : _Microsoft.Android.Resource.Designer.ResourceConstant {
    }
}
