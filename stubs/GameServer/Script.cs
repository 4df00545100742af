// Stand-in for the game's servers (see Program.cs): the script that the TCP side answers from.
//
// Script format, one reply message per line:
//
//     <trigger> <reply-id> <field> <field> ...
//
// trigger   the id of a client message (the first int of its RequestCommand), or "connect" for
//           what the server sends as soon as a client connects. <id>/<hex> answers only the
//           messages of that id whose payload (the bytes after the id, as the log shows them)
//           starts with those bytes; where such lines match, the lines of the plain id are not
//           sent (e.g. 10015/0000: a create request whose name is empty).
// reply-id  the message code of the reply frame, or "close": the server closes the connection
//           there (after the replies above it), as a game server that drops the client.
// field     type:value, written in order and big-endian, as TNetBack's Read methods read them:
//           byte, sbyte, bool (0/1 or false/true), short, int, long, float, double, str.
//           A str is a 2-byte length and UTF-8 bytes; its value runs to the next space, or is
//           written in double quotes when it holds spaces ("a b", with \" and \\ inside).
//
// A line that starts with a space or tab continues the line above (for long messages).
// Several lines with the same trigger are sent in file order. A line whose first non-space
// character is '#' is a comment; blank lines are skipped. A client message without a line gets
// no answer. Example:
//
//     connect 6     int:1280
//     114     10002 byte:1 str:test str:"two words"
//             int:0
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace GameServer
{
    public class Script
    {
        /// <summary>
        /// The trigger of the messages sent on connect.
        /// </summary>
        public const string Connect = "connect";

        /// <summary>
        /// The reply id that closes the connection, and the reply that stands for it.
        /// </summary>
        public const string Close = "close";
        public static readonly byte[] CloseMark = new byte[0];

        private readonly Dictionary<string, List<byte[]>> m_replies = new Dictionary<string, List<byte[]>>();

        /// <summary>
        /// One script from several files: the replies of each trigger in the order of the files.
        /// </summary>
        public static Script Load(IEnumerable<string> paths)
        {
            Script script = new Script();
            foreach (string path in paths)
            {
                try
                {
                    script.AddText(File.ReadAllText(path));
                }
                catch (FormatException e)
                {
                    throw new FormatException(path + ": " + e.Message);
                }
            }
            return script;
        }

        public static Script Parse(string text)
        {
            Script script = new Script();
            script.AddText(text);
            return script;
        }

        private void AddText(string text)
        {
            List<string> lines = new List<string>();
            List<int> lineNumbers = new List<int>();
            string[] raw = text.Replace("\r", string.Empty).Split('\n');
            for (int i = 0; i < raw.Length; i++)
            {
                string line = raw[i];
                string trimmed = line.Trim();
                if (trimmed.Length == 0 || trimmed[0] == '#')
                {
                    continue;
                }
                if ((line[0] == ' ' || line[0] == '\t') && lines.Count > 0)
                {
                    lines[lines.Count - 1] += " " + trimmed;
                }
                else
                {
                    lines.Add(trimmed);
                    lineNumbers.Add(i + 1);
                }
            }
            for (int i = 0; i < lines.Count; i++)
            {
                try
                {
                    AddLine(lines[i]);
                }
                catch (FormatException e)
                {
                    throw new FormatException("script line " + lineNumbers[i] + ": " + e.Message);
                }
            }
        }

        /// <summary>
        /// The framed replies for a client message id, or for Connect; empty when there are none.
        /// </summary>
        public IList<byte[]> RepliesTo(string trigger)
        {
            return RepliesTo(trigger, null);
        }

        /// <summary>
        /// The replies to a client message: those of the triggers with a payload prefix that the
        /// payload starts with, else those of the plain id.
        /// </summary>
        public IList<byte[]> RepliesTo(string trigger, byte[] payload)
        {
            string hex = payload == null ? null : BitConverter.ToString(payload).Replace("-", string.Empty);
            List<byte[]> matched = new List<byte[]>();
            foreach (KeyValuePair<string, List<byte[]>> pair in m_replies)
            {
                if (hex != null && pair.Key.StartsWith(trigger + "/") && hex.StartsWith(pair.Key.Substring(trigger.Length + 1)))
                {
                    matched.AddRange(pair.Value);
                }
            }
            if (matched.Count > 0)
            {
                return matched;
            }
            List<byte[]> list;
            if (m_replies.TryGetValue(trigger, out list))
            {
                return list;
            }
            return new List<byte[]>();
        }

        private void AddLine(string line)
        {
            List<string> tokens = Tokenize(line);
            if (tokens.Count < 2)
            {
                throw new FormatException("a line needs a trigger and a reply id");
            }
            string trigger = tokens[0];
            if (trigger != Connect)
            {
                int slash = trigger.IndexOf('/');
                string prefix = slash < 0 ? string.Empty : "/" + trigger.Substring(slash + 1).ToUpperInvariant();
                foreach (char c in prefix.Substring(Math.Min(1, prefix.Length)))
                {
                    if (!Uri.IsHexDigit(c))
                    {
                        throw new FormatException("payload prefix '" + prefix + "' is not hex");
                    }
                }
                trigger = ParseInt(slash < 0 ? trigger : trigger.Substring(0, slash)).ToString(CultureInfo.InvariantCulture) + prefix;
            }
            List<byte[]> list;
            if (!m_replies.TryGetValue(trigger, out list))
            {
                list = new List<byte[]>();
                m_replies.Add(trigger, list);
            }
            if (tokens[1] == Close)
            {
                list.Add(CloseMark);
                return;
            }
            int replyId = ParseInt(tokens[1]);
            MemoryStream payload = new MemoryStream();
            for (int i = 2; i < tokens.Count; i++)
            {
                WriteField(payload, tokens[i]);
            }
            list.Add(Frame.Build(replyId, payload.ToArray()));
        }

        private static void WriteField(MemoryStream s, string token)
        {
            int colon = token.IndexOf(':');
            if (colon <= 0)
            {
                throw new FormatException("field '" + token + "' is not type:value");
            }
            string type = token.Substring(0, colon);
            string value = token.Substring(colon + 1);
            CultureInfo inv = CultureInfo.InvariantCulture;
            switch (type)
            {
                case "byte":
                    s.WriteByte(byte.Parse(value, inv));
                    break;
                case "sbyte":
                    s.WriteByte((byte)sbyte.Parse(value, inv));
                    break;
                case "bool":
                    s.WriteByte((byte)(value == "1" || value == "true" ? 1 : ParseBool(value)));
                    break;
                case "short":
                    Frame.WriteBigEndian(s, BitConverter.GetBytes(short.Parse(value, inv)));
                    break;
                case "int":
                    Frame.WriteBigEndian(s, BitConverter.GetBytes(ParseInt(value)));
                    break;
                case "long":
                    Frame.WriteBigEndian(s, BitConverter.GetBytes(long.Parse(value, inv)));
                    break;
                case "float":
                    Frame.WriteBigEndian(s, BitConverter.GetBytes(float.Parse(value, inv)));
                    break;
                case "double":
                    Frame.WriteBigEndian(s, BitConverter.GetBytes(double.Parse(value, inv)));
                    break;
                case "str":
                    byte[] text = Encoding.UTF8.GetBytes(value);
                    Frame.WriteBigEndian(s, BitConverter.GetBytes((short)text.Length));
                    s.Write(text, 0, text.Length);
                    break;
                default:
                    throw new FormatException("unknown field type '" + type + "'");
            }
        }

        private static int ParseBool(string value)
        {
            if (value == "0" || value == "false")
            {
                return 0;
            }
            throw new FormatException("bool value '" + value + "'");
        }

        private static int ParseInt(string value)
        {
            return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Splits at spaces; a double-quoted part (after type: or on its own) keeps its spaces.
        /// </summary>
        private static List<string> Tokenize(string line)
        {
            List<string> tokens = new List<string>();
            StringBuilder current = new StringBuilder();
            bool inToken = false;
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '\\' && i + 1 < line.Length)
                    {
                        current.Append(line[++i]);
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        current.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                    inToken = true;
                }
                else if (c == ' ' || c == '\t')
                {
                    if (inToken)
                    {
                        tokens.Add(current.ToString());
                        current.Clear();
                        inToken = false;
                    }
                }
                else
                {
                    current.Append(c);
                    inToken = true;
                }
            }
            if (quoted)
            {
                throw new FormatException("unclosed quote");
            }
            if (inToken)
            {
                tokens.Add(current.ToString());
            }
            return tokens;
        }
    }
}
