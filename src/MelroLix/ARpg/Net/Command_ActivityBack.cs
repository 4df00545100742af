using System.Collections;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// An activity or instance reply: dataList holds its values boxed and its records, in the
    /// order NetActivityBack reads them (see each Recevie method there).
    /// </summary>
    public class Command_ActivityBack : CommandSys
    {
        public ArrayList dataList = new ArrayList();
    }
}
