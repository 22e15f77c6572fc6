// Stand-in for the game's web servers: the config files under data/flash/assets/config, each made
// from the XML data file of the same name in Configs/ and served zlib-compressed (without the cipher
// of the real files), and the text files of Configs/ (the big slot's line colours) as they are.
using System;
using System.IO;
using System.IO.Compression;

namespace GameServer
{
    public partial class Server
    {
        const string ConfigPath = "data/flash/assets/config/";

        void RegisterConfigs()
        {
            string folder = AppContext.BaseDirectory;
            while (!Directory.Exists(System.IO.Path.Combine(folder, "stubs", "GameServer", "Configs")))
            {
                folder = System.IO.Path.GetDirectoryName(folder);
            }
            folder = System.IO.Path.Combine(folder, "stubs", "GameServer", "Configs");
            foreach (string file in Directory.GetFiles(folder, "*.xml"))
            {
                string data = file;
                http[ConfigPath + System.IO.Path.GetFileNameWithoutExtension(file) + ".res"] = request => Compress(File.ReadAllBytes(data));
            }
            foreach (string file in Directory.GetFiles(folder, "*.txt"))
            {
                string data = file;
                http[ConfigPath + System.IO.Path.GetFileName(file)] = request => File.ReadAllBytes(data);
            }
        }

        static byte[] Compress(byte[] bytes)
        {
            MemoryStream stream = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(stream, CompressionLevel.Optimal))
            {
                zlib.Write(bytes, 0, bytes.Length);
            }
            return stream.ToArray();
        }
    }
}
