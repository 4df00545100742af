/*
 * Tracing helpers that are switched off: p and dt do nothing. _dt writes a braced dump of an
 * object's public instance fields and readable non-indexed properties as name:value pairs, each
 * followed by the separator. Methods, events and indexers are skipped. For an object with field x
 * equal to 3 and the default separator the output is "{\nx:3\n}".
 */
using System.Reflection;
using System.Text;

public class TTrace
{
		public const bool enable = false;

		public static void p (params object[] arr)
		{				
		}

		public static void dt (string name, object o)
		{
		}

		public static void _dt (StringBuilder sb, object o, int indent, string space = "\n")
		{
				// A null object appends nothing, not even braces.
				if (o == null) {
						return;
				}
				MemberInfo[] ams = o.GetType ().GetMembers (BindingFlags.Public | BindingFlags.Instance);
				sb.Append ("{" + space);
				foreach (MemberInfo mbinfo in ams) {
						bool isErr = false;
						object v = null;
						if ((mbinfo.MemberType & MemberTypes.Field) == MemberTypes.Field) {
								FieldInfo fd = (FieldInfo)mbinfo;
								v = fd.GetValue (o);
								isErr = true;			
						} else if ((mbinfo.MemberType & MemberTypes.Property) == MemberTypes.Property) {
								PropertyInfo pinfo = (PropertyInfo)mbinfo;
								if (pinfo.CanRead && pinfo.GetIndexParameters ().Length == 0) {
										v = pinfo.GetValue (o, null);
										isErr = true;
								}
						} 
						if (isErr) {
								sb.Append (mbinfo.Name);
								sb.Append (":");
								// A null value still prints its name and colon.
								if (v != null) {
										sb.Append (v.ToString ());
								}
								sb.Append (space);
						}
				}
				sb.Append ("}");
		}
}
