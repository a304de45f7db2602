using System;
using System.IO;
using System.Linq;

namespace JobManager.Tests.CheckBox
{
    /// <summary>
    /// CheckBox extraction files (the XML NX CheckBox writes for a part) and CheckBox compare settings,
    /// made for the tests in a temporary folder.
    /// </summary>
    public sealed class CBFiles : IDisposable
    {
        public string Dir_DP { get; }

        public CBFiles()
        {
            Dir_DP = Path.Combine(Path.GetTempPath(), "JobManagerTests_CB_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir_DP);
        }

        public string File_DPNE(string name) => Path.Combine(Dir_DP, name);

        /// <summary>
        /// An extraction of part CliName_p with the given part attributes ("TITEL=value") and volume.
        /// </summary>
        public string Extraction(string name, string CliName_p, decimal Volume_p, params string[] Attributes_p)
        {
            string attributes_l = string.Concat(Attributes_p.Select(a => a.Split('='))
                .Select(a => $"<Attribute><Titel>{a[0]}</Titel><Value>{a[1]}</Value></Attribute>"));
            string file_l = File_DPNE(name);
            File.WriteAllText(file_l,
$@"<?xml version=""1.0"" encoding=""utf-8""?>
<PLMJobManager_CheckBoxData>
  <ProgramData><ProgramName>NX CheckBox</ProgramName></ProgramData>
  <RunData><Action>extract</Action></RunData>
  <NxData><NXRelease>NX 12.0.2</NXRelease></NxData>
  <CheckBoxData>
    <PartHeader>
      <Units>mm</Units>
      <CliName>{CliName_p}</CliName>
      <Attributes>{attributes_l}</Attributes>
    </PartHeader>
    <ModelData><PrototypeAnalysis><Volume>{Volume_p.ToString(System.Globalization.CultureInfo.InvariantCulture)}</Volume></PrototypeAnalysis></ModelData>
  </CheckBoxData>
</PLMJobManager_CheckBoxData>
");
            return file_l;
        }

        /// <summary>
        /// Compare settings holding only the given elements (the others take their defaults).
        /// </summary>
        public string Settings(string name, string Elements_p)
        {
            string file_l = File_DPNE(name);
            File.WriteAllText(file_l, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Settings_cls>" + Elements_p + "</Settings_cls>\n");
            return file_l;
        }

        public void Dispose()
        {
            try { Directory.Delete(Dir_DP, true); } catch (IOException) { }
        }
    }
}
