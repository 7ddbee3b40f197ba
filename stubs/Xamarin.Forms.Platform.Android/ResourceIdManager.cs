// Stands in for Android.Runtime.ResourceIdManager of Mono.Android, which Resource.designer.cs
// calls from the static constructor of each resource class. On Android it rewrites library
// resource ids at run time; here the ids keep the values the designer file gives them.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
