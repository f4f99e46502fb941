using System;
using System.IO;

namespace IXVEVO.SCCM.HPSMInterface
{
    /// <summary>
    /// The server address that the user stored, kept per user in a file under the application-data
    /// folder so that it lasts from one console start to the next.
    /// </summary>
    public class HPSMInfo
    {
        private static readonly HPSMInfo instance = new HPSMInfo();

        private readonly string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "IXVEVO", "HPSM_URL.txt");
        private string hpsmUrl;

        private HPSMInfo()
        {
            if (File.Exists(this.path))
            {
                this.hpsmUrl = File.ReadAllText(this.path);
            }
        }

        public static HPSMInfo Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Null when no address is stored; setting null removes the stored one.
        /// </summary>
        public string HPSM_URL
        {
            get
            {
                return this.hpsmUrl;
            }

            set
            {
                this.hpsmUrl = value;
                Directory.CreateDirectory(Path.GetDirectoryName(this.path));
                if (value == null)
                {
                    File.Delete(this.path);
                    return;
                }

                File.WriteAllText(this.path, value);
            }
        }
    }
}
