// Stand-in for Android.OS.Environment (the names of the standard storage folders) and
// Android.OS.ParcelUuid.
namespace Android.OS
{
    public static partial class Environment
    {
        public static string DirectoryPictures => "Pictures";
    }

    public partial class ParcelUuid : Java.Lang.Object, IParcelable
    {
        public ParcelUuid(Java.Util.UUID uuid)
        {
            Uuid = uuid;
        }

        public Java.Util.UUID Uuid { get; }

        public static ParcelUuid FromString(string uuid) => new ParcelUuid(Java.Util.UUID.FromString(uuid));

        public override string ToString() => Uuid.ToString();
    }
}
