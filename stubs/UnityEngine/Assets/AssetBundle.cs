// Stand-in for UnityEngine (asset bundles): AssetBundle, AssetBundleRequest, AssetBundleCreateRequest, Caching. A blank placeholder pack (an empty file) reads as a bundle of blank placeholder assets; other data can't be read here.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        protected AssetBundle() { }

        /// <summary>
        /// Blank data (the placeholder packs of the file storage stand-in) gives a bundle; any other data can't be read
        /// here, and the request completes at once with assetBundle null, as for bad data.
        /// </summary>
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            if (binary == null) throw new System.ArgumentNullException(nameof(binary));
            var r = new AssetBundleCreateRequest();
            if (binary.Length == 0) r.assetBundle = new AssetBundle();
            else Debug.LogError("Failed to read data for the AssetBundle 'Memory' (" + binary.Length + " bytes): no bundle reader here.");
            r.Finish();
            return r;
        }

        /// <summary>The asset comes back at once as a blank placeholder of the asked type, as Resources.Load gives for missing art.</summary>
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            var r = new AssetBundleRequest();
            r.asset = Resources.Placeholder(name, typeof(T));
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
