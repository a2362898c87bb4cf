/*
 * Holds five shared static Hashtables, null until assigned, with untyped object keys and values.
 */
using System.Collections;
using System.Windows.Forms;
using Telvovik;
internal class StaticDataTables
{
    internal static Hashtable Table1;
    internal static Hashtable Table2;
    internal static Hashtable Table3;
    internal static Hashtable Table4;
    internal static Hashtable Table5;
}
