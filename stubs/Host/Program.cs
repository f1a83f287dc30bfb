// Stand-in for the native host program (which can't be had here): the host's part of the bridge
// and no more. It loads TorraVo, makes a proxy for a .NET object, control or type, calls its
// members with host cells through CDotNetObject.Invoke, reads values, registers for events, and
// prints what comes back and every callback it receives. Thread jumps run on its main thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TorraVo;

namespace Host
{
    public static unsafe class Program
    {
        const string Usage =
            "usage: Host.exe [--control|--static] [--oid] <assembly> <type> <step>...\n" +
            "steps: Member[|arg]...   call a member; args s:text i:int l:long b:bool r:real m:decimal\n" +
            "                         c:char x:hexbytes t:timestamp o:class.inst n: (null)\n" +
            "       --use-result      make a proxy for the last object returned and go on with it\n" +
            "       --color --font --boxed --events   GetColor, GetFont, GetBoxed, ImplementedEvents\n" +
            "       --register=Event:Handler[:false]  --unregister=Event  --end-events\n" +
            "       --click           click the hosted control\n" +
            "       --wait=ms         run the host's thread for ms\n" +
            "       --destroy         DestroyObject";

        static readonly Dictionary<int, CDotNetObject> Proxies = new Dictionary<int, CDotNetObject>();
        static readonly Dictionary<string, uint> ClassNumbers = new Dictionary<string, uint>();
        static readonly BlockingCollection<Action> HostThreadQueue = new BlockingCollection<Action>();
        static readonly int HostThread = Thread.CurrentThread.ManagedThreadId;
        static ulong _lastInstance;
        static int _nextId = 1;
        static bool _gui;

        [STAThread]
        public static int Main(string[] args)
        {
            var options = args.TakeWhile(a => a.StartsWith("--")).ToList();
            var rest = args.Skip(options.Count).ToList();
            if (rest.Count < 2)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            DskHost.Entry = OnCallBack;
            _gui = options.Contains("--control");

            CDotNetObject proxy = _gui ? new CDotNetControl(_nextId++) : new CDotNetObject(_nextId++);
            Proxies.Add(proxy.GetId(), proxy);
            if (options.Contains("--static"))
            {
                int rc = proxy.GetType(rest[0], rest[1]);
                if (rc != 0)
                {
                    Console.WriteLine("GetType -> failed 0x{0:X}", rc);
                    return 1;
                }
            }
            else
            {
                proxy.SetTarget(Activator.CreateInstance(rest[0], rest[1]).Unwrap());
            }
            if (options.Contains("--oid"))
            {
                proxy.SetJadeOid(NewOid(rest[1]));
            }
            if (_gui)
            {
                var form = new Form { Text = "Host" };
                form.Controls.Add(((CDotNetControl) proxy).GetHostedControl());
                form.Show();
            }

            DskParam last = new DskParam();
            foreach (var step in rest.Skip(2))
            {
                proxy = Step(proxy, step, ref last);
            }
            Release(&last);
            return 0;
        }

        static CDotNetObject Step(CDotNetObject proxy, string step, ref DskParam last)
        {
            int rc = 0;
            string option = step.Split('=')[0];
            string value = step.Contains("=") ? step.Substring(step.IndexOf('=') + 1) : "";
            switch (option)
            {
                case "--use-result":
                    if (last.format != DskParam.Object)
                    {
                        Console.WriteLine("--use-result -> the last result is no object");
                        return proxy;
                    }
                    fixed (DskParam* result = &last)
                    {
                        var target = Global.GetGlobals().g_ObjectMapper.Get(new ManagedShortOid(&result->oid));
                        proxy = new CDotNetObject(_nextId++);
                        Proxies.Add(proxy.GetId(), proxy);
                        proxy.SetTarget(target);
                        Console.WriteLine("proxy {0} -> {1}", proxy.GetId(), target);
                    }
                    return proxy;
                case "--color":
                    uint color;
                    rc = proxy.GetColor(&color);
                    if (rc == 0) Console.WriteLine("GetColor -> 0x{0:X6}", color);
                    break;
                case "--font":
                    string name = null;
                    float size = 0;
                    bool bold = false, italic = false, strikeout = false, underline = false;
                    rc = proxy.GetFont(ref name, ref size, ref bold, ref italic, ref strikeout, ref underline);
                    if (rc == 0) Console.WriteLine("GetFont -> {0} {1}pt bold={2} italic={3} strikeout={4} underline={5}",
                        name, size.ToString(CultureInfo.InvariantCulture), bold, italic, strikeout, underline);
                    break;
                case "--boxed":
                case "--events":
                    Release(ref last);
                    fixed (DskParam* result = &last)
                    {
                        DskParam none = new DskParam { format = DskParam.ParamList };
                        rc = option == "--boxed" ? proxy.GetBoxed(result) : proxy.ImplementedEvents(&none, result);
                        if (rc == 0) Console.WriteLine("{0} -> {1}", option == "--boxed" ? "GetBoxed" : "ImplementedEvents", Show(result));
                    }
                    break;
                case "--register":
                    var parts = value.Split(':');
                    try
                    {
                        rc = proxy.RegisterForEvent(parts[0], parts[1], parts.Length < 3 || bool.Parse(parts[2]));
                        Console.WriteLine("registered {0} as {1}", parts[0], parts[1]);
                    }
                    catch (Exception exception)
                    {
                        // The bridge hooks the event at once; an unknown name throws from there.
                        Console.WriteLine("register {0} -> error: {1}", parts[0], exception.Message);
                    }
                    break;
                case "--unregister":
                    rc = proxy.UnRegisterForEvent(value);
                    break;
                case "--end-events":
                    rc = proxy.EndAllEvents();
                    break;
                case "--click":
                    Click((Control) proxy.GetTarget());
                    break;
                case "--wait":
                    RunHostThread(int.Parse(value));
                    break;
                case "--destroy":
                    proxy.DestroyObject();
                    Proxies.Remove(proxy.GetId());
                    Console.WriteLine("destroyed proxy {0}", proxy.GetId());
                    break;
                default:
                    rc = Call(proxy, step, ref last);
                    break;
            }
            if (rc != 0) Console.WriteLine("{0} -> failed 0x{1:X}", option, rc);
            return proxy;
        }

        /// <summary>Calls a member: the first cell names it, the others are its arguments.</summary>
        static int Call(CDotNetObject proxy, string step, ref DskParam last)
        {
            var parts = step.Split('|');
            var cells = new DskParam[parts.Length];
            cells[0] = Text(DskParam.StringUtf8, parts[0]);
            for (var i = 1; i < parts.Length; i++) cells[i] = Parse(parts[i]);
            var sent = (DskParam[]) cells.Clone();
            Release(ref last);
            int rc;
            fixed (DskParam* body = cells)
            fixed (DskParam* result = &last)
            {
                DskParam list = new DskParam { format = DskParam.ParamList, length = cells.Length, body = (IntPtr) body };
                rc = proxy.Invoke(&list, result);
                if (rc == 0) Console.WriteLine("{0} -> {1}", parts[0], Show(result));
                for (var i = 1; i < cells.Length; i++)
                {
                    if (cells[i].Equals(sent[i])) continue;
                    // The call wrote this cell back (an out or ref argument): shown, its old body freed.
                    Console.WriteLine("  argument {0} -> {1}", i, Show(&body[i]));
                    Release(ref sent[i]);
                }
                for (var i = 0; i < cells.Length; i++) Release(&body[i]);
            }
            return rc;
        }

        /// <summary>The host's entry: what the bridge's callbacks reach.</summary>
        static int OnCallBack(int id, int command, DskParam* pParam, DskParam* pReturn, string name, ShortDskObjectId* pOid)
        {
            switch (command)
            {
                case DskHost.CreateInstance:
                    pReturn->format = DskParam.Object;
                    pReturn->oid = NewId(name);
                    return 0;
                case DskHost.Error:
                    Console.WriteLine("error 0x{0:X} from proxy {1} ({2}): {3}", At(pParam, 0)->integer, id,
                        name, Show(At(pParam, 1)));
                    return 0;
                case DskHost.Event:
                    var values = Enumerable.Range(1, Count(pParam) - 1).Select(i => Show(At(pParam, i)));
                    Console.WriteLine("callback {0} from proxy {1}: {2}({3}) on {4}", name, id, Show(At(pParam, 0)),
                        string.Join(", ", values), Thread.CurrentThread.ManagedThreadId == HostThread ? "the host's thread" : "another thread");
                    return 0;
                case DskHost.ThreadJump:
                    var eventData = (IntPtr) pParam->integer;
                    // The handler is found now, so a teardown before the jump runs does not lose it;
                    // one already torn down is refused, and the worker does not wait.
                    Proxies.TryGetValue(id, out var owner);
                    var handler = owner?.FindEvent(name);
                    if (handler == null)
                    {
                        Console.WriteLine("thread jump for {0} refused: no such event", name);
                        return -1;
                    }
                    Console.WriteLine("thread jump for {0} asked from another thread", name);
                    HostThreadQueue.Add(() =>
                    {
                        DskHandle handle = new DskHandle();
                        handler.ThreadJump(&handle, (void*) eventData);
                    });
                    return 0;
            }
            return -1;
        }

        /// <summary>Runs the host's thread: its GUI messages and the thread jumps it was asked for.</summary>
        static void RunHostThread(int milliseconds)
        {
            var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (DateTime.UtcNow < end)
            {
                if (_gui) Application.DoEvents();
                if (HostThreadQueue.TryTake(out var jump, 10)) jump();
            }
        }

        /// <summary>A user's click on the control under the middle of the hosted control.</summary>
        static void Click(Control control)
        {
            var middle = new System.Drawing.Point(control.Width / 2, control.Height / 2);
            var target = control.GetChildAtPoint(middle) ?? control;
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(target, new object[] { EventArgs.Empty });
        }

        static ShortDskObjectId NewId(string className)
        {
            if (!ClassNumbers.TryGetValue(className ?? "", out var classNo))
                ClassNumbers.Add(className ?? "", classNo = (uint) (1000 + ClassNumbers.Count));
            return new ShortDskObjectId { classNo = classNo, instId = ++_lastInstance };
        }

        static ManagedShortOid NewOid(string className)
        {
            var id = NewId(className);
            return new ManagedShortOid(&id);
        }

        static DskParam Parse(string argument)
        {
            var value = argument.Length > 2 ? argument.Substring(2) : "";
            switch (argument.Substring(0, 2))
            {
                case "s:": return Text(DskParam.StringUtf8, value);
                case "m:": return Text(DskParam.Decimal, value);
                case "x:": return Bytes(DskParam.Binary, Enumerable.Range(0, value.Length / 2).Select(i => System.Convert.ToByte(value.Substring(i * 2, 2), 16)).ToArray());
                case "i:": return new DskParam { format = DskParam.Integer, integer = long.Parse(value) };
                case "l:": return new DskParam { format = DskParam.Integer64, integer = long.Parse(value) };
                case "c:": return new DskParam { format = DskParam.Character, integer = value[0] };
                case "b:": return new DskParam { format = DskParam.Boolean, integer = bool.Parse(value) ? 1 : 0 };
                case "r:": return new DskParam { format = DskParam.Real, real = double.Parse(value, CultureInfo.InvariantCulture) };
                case "t:": return new DskParam { format = DskParam.Timestamp, integer = DateTime.Parse(value, CultureInfo.InvariantCulture).Ticks };
                case "n:": return new DskParam { format = DskParam.Any };
                case "o:":
                    var oid = value.Split('.');
                    return new DskParam { format = DskParam.Object, oid = new ShortDskObjectId { classNo = uint.Parse(oid[0]), instId = ulong.Parse(oid[1]) } };
            }
            throw new ArgumentException("unknown argument " + argument + "\n" + Usage);
        }

        static DskParam Text(short format, string text)
        {
            return Bytes(format, Encoding.UTF8.GetBytes(text));
        }

        static DskParam Bytes(short format, byte[] bytes)
        {
            var cell = new DskParam { format = format, length = bytes.Length, body = Marshal.AllocHGlobal(Math.Max(1, bytes.Length)) };
            Marshal.Copy(bytes, 0, cell.body, bytes.Length);
            return cell;
        }

        static byte[] BodyBytes(DskParam* cell)
        {
            var bytes = new byte[cell->length];
            if (bytes.Length > 0) Marshal.Copy(cell->body, bytes, 0, bytes.Length);
            return bytes;
        }

        static string Show(DskParam* cell)
        {
            switch (cell->format)
            {
                case DskParam.Any: return "null";
                case DskParam.Object: return cell->oid.classNo == 0 && cell->oid.instId == 0 ? "null" : $"object {cell->oid.classNo}.{cell->oid.instId}";
                case DskParam.Boolean: return cell->integer != 0 ? "true" : "false";
                case DskParam.Character: return "'" + (char) cell->integer + "'";
                case DskParam.Byte:
                case DskParam.Integer:
                case DskParam.Integer64: return cell->integer.ToString(CultureInfo.InvariantCulture);
                case DskParam.Real: return cell->real.ToString("R", CultureInfo.InvariantCulture);
                case DskParam.Decimal: return Encoding.UTF8.GetString(BodyBytes(cell)) + "m";
                case DskParam.StringUtf8: return "\"" + Encoding.UTF8.GetString(BodyBytes(cell)) + "\"";
                case DskParam.Binary: return "x:" + BitConverter.ToString(BodyBytes(cell)).Replace("-", "").ToLowerInvariant();
                case DskParam.Timestamp: return new DateTime(cell->integer).ToString("o", CultureInfo.InvariantCulture);
                case DskParam.TimestampOffset: return new DateTimeOffset(cell->integer, TimeSpan.FromMinutes(cell->length)).ToString("o", CultureInfo.InvariantCulture);
            }
            return "format " + cell->format;
        }

        static int Count(DskParam* list) => list->format == DskParam.ParamList ? list->length : 1;

        static DskParam* At(DskParam* list, int index) => list->format == DskParam.ParamList ? (DskParam*) list->body + index : list;

        /// <summary>Frees the text or bytes of a cell the host holds.</summary>
        static void Release(DskParam* cell)
        {
            if (cell->format != DskParam.ParamList && cell->body != IntPtr.Zero) Marshal.FreeHGlobal(cell->body);
            *cell = new DskParam();
        }

        static void Release(ref DskParam cell)
        {
            fixed (DskParam* pointer = &cell) Release(pointer);
        }
    }
}
