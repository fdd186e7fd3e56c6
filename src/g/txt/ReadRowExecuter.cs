using g.net;

namespace g.txt
{
    /// <summary>
    /// read row delegate.
    /// </summary>
    internal delegate void ReadRowExecuter(GTXT row, string[] fieldsName, string[] data);
}
