namespace BriraRio {
	public class Resource : global::_Microsoft.Android.Resource.Designer.ResourceConstant {
	}
}
