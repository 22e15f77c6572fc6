// Stand-in for the game's download server: the version file (android/brasil/version_dl.xml, as VersionUpdateUrl names it) that
// VersionUpdateManager reads, naming the latest version and its download, a path beside the file.
using System.Text;
using System.Xml.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>The latest version's code: the same as the player's (0: no Java side gives one) unless a test sets it.</summary>
        public int LastVersionCode;

        void RegisterVersionFile()
        {
            http[PathDefault.loginPath + "/" + VersionUpdateUrl.countryPath + "/" + VersionUpdateUrl.fileName] = req => Encoding.UTF8.GetBytes(new XElement("VersionUpdate",
                new XElement("LastVersion", new XElement("VersionCode", LastVersionCode), new XElement("VersionName", "1.1"),
                    new XElement("Url", "TexasHoldem.apk"), new XElement("Desc", "New tables"))).ToString());
        }
    }
}
