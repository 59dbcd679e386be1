// Stand-in for UnityEngine (asset bundles): AssetBundle, AssetBundleRequest, AssetBundleCreateRequest, Caching. No bundle exists here: a request finds nothing.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        protected AssetBundle() { }

        /// <summary>No bundle can be read here: the request completes at once with assetBundle null, as for bad data.</summary>
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            if (binary == null) throw new System.ArgumentNullException(nameof(binary));
            Debug.LogError("Failed to read data for the AssetBundle 'Memory' (" + binary.Length + " bytes): no bundle reader here.");
            var r = new AssetBundleCreateRequest();
            r.Finish();
            return r;
        }

        /// <summary>No asset is in a bundle here: the request completes at once with asset null.</summary>
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            var r = new AssetBundleRequest();
            r.Finish();
            return r;
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest() { }
        public Object asset { get; internal set; }
        internal void Finish() => Complete();
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest() { }
        public AssetBundle assetBundle { get; internal set; }
        internal void Finish() => Complete();
    }

    public static class Caching
    {
        /// <summary>There is no bundle cache to clear; the clearing succeeds.</summary>
        public static bool ClearCache() => true;
    }
}
