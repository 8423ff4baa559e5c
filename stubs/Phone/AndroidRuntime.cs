// Stand-in for the phone: the Android runtime's resource id hook, which the head's Resource.Designer.cs calls.
// There are no Android resources here, so there is nothing to update.

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
