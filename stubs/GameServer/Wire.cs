// Stand-in game server: message bodies. Every body is a struct of the game's own MessageStruct or
// YbmjDataClass, filled by field name and packed with the game's DataParse, so client and server
// share one layout. Framing is the game's: NetMessageHead (20 bytes) + body, base64, then '%'.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Text;

namespace GameServer
{
    public static class Wire
    {
        static readonly Assembly GameAssembly = typeof(DataParse).Assembly;

        /// <summary>Finds MessageStruct.X or YbmjDataClass.X (nested type or namespace member).</summary>
        public static Type StructType(string name)
        {
            foreach (string full in new[] { "MessageStruct+" + name, "MessageStruct." + name, "YbmjDataClass+" + name, name })
            {
                Type t = GameAssembly.GetType(full, false, true);
                if (t != null && t.IsValueType && !t.IsEnum)
                {
                    return t;
                }
            }
            throw new ArgumentException("no struct named " + name + " in MessageStruct or YbmjDataClass");
        }

        /// <summary>A struct of the named type with the given fields set (missing fields stay zero).</summary>
        public static object Make(string structName, params object[] nameValuePairs)
        {
            Type t = StructType(structName);
            object o = Activator.CreateInstance(t);
            for (int i = 0; i + 1 < nameValuePairs.Length; i += 2)
            {
                Set(o, (string)nameValuePairs[i], nameValuePairs[i + 1]);
            }
            return o;
        }

        public static void Set(object boxed, string fieldName, object value)
        {
            Type t = boxed.GetType();
            FieldInfo f = t.GetField(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (f == null)
            {
                throw new ArgumentException(t.Name + " has no field " + fieldName);
            }
            Setter(f)(boxed, Convert(value, f));
        }

        // FieldInfo.SetValue/GetValue use aligned (release/acquire) accesses, which fault on ARM64
        // for the unaligned fields of these Pack=1 structs; plain IL field access does not.
        static readonly Dictionary<FieldInfo, Action<object, object>> setters = new Dictionary<FieldInfo, Action<object, object>>();
        static readonly Dictionary<FieldInfo, Func<object, object>> getters = new Dictionary<FieldInfo, Func<object, object>>();

        static Action<object, object> Setter(FieldInfo f)
        {
            Action<object, object> a;
            lock (setters)
            if (!setters.TryGetValue(f, out a))
            {
                DynamicMethod m = new DynamicMethod("set_" + f.Name, null, new[] { typeof(object), typeof(object) }, typeof(Wire).Module, true);
                ILGenerator il = m.GetILGenerator();
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Unbox, f.DeclaringType);
                il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Unbox_Any, f.FieldType);
                il.Emit(OpCodes.Stfld, f);
                il.Emit(OpCodes.Ret);
                a = (Action<object, object>)m.CreateDelegate(typeof(Action<object, object>));
                setters[f] = a;
            }
            return a;
        }

        static Func<object, object> Getter(FieldInfo f)
        {
            Func<object, object> g;
            lock (getters)
            if (!getters.TryGetValue(f, out g))
            {
                DynamicMethod m = new DynamicMethod("get_" + f.Name, typeof(object), new[] { typeof(object) }, typeof(Wire).Module, true);
                ILGenerator il = m.GetILGenerator();
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Unbox, f.DeclaringType);
                il.Emit(OpCodes.Ldfld, f);
                il.Emit(OpCodes.Box, f.FieldType);
                il.Emit(OpCodes.Ret);
                g = (Func<object, object>)m.CreateDelegate(typeof(Func<object, object>));
                getters[f] = g;
            }
            return g;
        }

        public static object Get(object boxed, string fieldName)
        {
            FieldInfo f = boxed.GetType().GetField(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
            return f == null ? null : Getter(f)(boxed);
        }

        public static int GetInt(object boxed, string fieldName)
        {
            object v = Get(boxed, fieldName);
            if (v == null) return 0;
            if (v is char c) return c;
            return System.Convert.ToInt32(v, CultureInfo.InvariantCulture);
        }

        public static string GetString(object boxed, string fieldName)
        {
            object v = Get(boxed, fieldName);
            if (v is char[] cs) return new string(cs).TrimEnd('\0', ' ');
            return v == null ? string.Empty : v.ToString().TrimEnd('\0');
        }

        static object Convert(object value, FieldInfo f)
        {
            Type ft = f.FieldType;
            if (ft.IsEnum)
            {
                if (value is string es && !int.TryParse(es, out _))
                {
                    return Enum.Parse(ft, es, true);
                }
                return Enum.ToObject(ft, System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            if (ft == typeof(string))
            {
                return value == null ? string.Empty : value.ToString();
            }
            if (ft == typeof(char[]))
            {
                string s = value == null ? string.Empty : value.ToString();
                MarshalAsAttribute ma = f.GetCustomAttribute<MarshalAsAttribute>();
                int size = ma != null && ma.SizeConst > 0 ? ma.SizeConst : s.Length;
                char[] cs = new char[size];
                s.CopyTo(0, cs, 0, Math.Min(size, s.Length));
                return cs;
            }
            if (ft.IsArray)
            {
                Type et = ft.GetElementType();
                string[] parts = (value as string ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries);
                MarshalAsAttribute ma = f.GetCustomAttribute<MarshalAsAttribute>();
                int size = ma != null && ma.SizeConst > 0 ? ma.SizeConst : parts.Length;
                Array arr = Array.CreateInstance(et, size);
                for (int i = 0; i < parts.Length && i < size; i++)
                {
                    arr.SetValue(System.Convert.ChangeType(long.Parse(parts[i].Trim(), CultureInfo.InvariantCulture), et, CultureInfo.InvariantCulture), i);
                }
                return arr;
            }
            if (ft == typeof(bool))
            {
                string s = value.ToString();
                return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
            if (ft == typeof(char))
            {
                string s = value.ToString();
                return s.Length == 1 && !char.IsDigit(s[0]) ? s[0] : (char)System.Convert.ToInt32(s, CultureInfo.InvariantCulture);
            }
            // Numbers: wrap like a C cast so e.g. -1 fits a byte field as 255.
            long l = value is string str ? long.Parse(str, CultureInfo.InvariantCulture) : System.Convert.ToInt64(value, CultureInfo.InvariantCulture);
            switch (Type.GetTypeCode(ft))
            {
                case TypeCode.Byte: return unchecked((byte)l);
                case TypeCode.SByte: return unchecked((sbyte)l);
                case TypeCode.Int16: return unchecked((short)l);
                case TypeCode.UInt16: return unchecked((ushort)l);
                case TypeCode.Int32: return unchecked((int)l);
                case TypeCode.UInt32: return unchecked((uint)l);
                case TypeCode.Int64: return l;
                case TypeCode.UInt64: return unchecked((ulong)l);
                case TypeCode.Single: return (float)l;
                case TypeCode.Double: return (double)l;
            }
            return System.Convert.ChangeType(value, ft, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// DataParse.DataPackage of the struct. A ByValTStr string filling its whole field loses its
        /// last character to the terminating zero when marshalled; the game's client reads such
        /// a full field back whole, so the full text is written into the field here.
        /// </summary>
        public static byte[] Pack(object boxed)
        {
            Type t = boxed.GetType();
            MethodInfo m = typeof(DataParse).GetMethod("DataPackage", 1, new[] { Type.MakeGenericMethodParameter(0) }).MakeGenericMethod(t);
            byte[] data = (byte[])m.Invoke(null, new[] { boxed });
            if (t.StructLayoutAttribute != null && t.StructLayoutAttribute.CharSet == CharSet.Unicode)
            {
                return data;
            }
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                MarshalAsAttribute ma = f.GetCustomAttribute<MarshalAsAttribute>();
                if (f.FieldType == typeof(string) && ma != null && ma.Value == UnmanagedType.ByValTStr)
                {
                    string s = (string)Getter(f)(boxed) ?? string.Empty;
                    byte[] b = Encoding.UTF8.GetBytes(s);
                    if (b.Length >= ma.SizeConst)
                    {
                        int off = (int)Marshal.OffsetOf(t, f.Name);
                        Array.Copy(b, 0, data, off, ma.SizeConst);
                    }
                }
            }
            return data;
        }

        public static byte[] PackList(IEnumerable<object> items)
        {
            List<byte> all = new List<byte>();
            foreach (object o in items)
            {
                all.AddRange(Pack(o));
            }
            return all.ToArray();
        }

        /// <summary>The text the client's OnExtensionResponse gets: base64(head + body) + '%'.</summary>
        public static string Frame(int mainId, int assistantId, byte[] body)
        {
            body = body ?? new byte[0];
            object head = Make("NetMessageHead", "uMessageSize", 20 + body.Length, "bMainID", mainId, "bAssistantID", assistantId);
            byte[] h = Pack(head);
            byte[] all = new byte[20 + body.Length];
            Array.Copy(h, all, Math.Min(20, h.Length));
            Array.Copy(body, 0, all, 20, body.Length);
            return System.Convert.ToBase64String(all) + "%";
        }

        /// <summary>Splits what the client's SendData sent (base64 of head + body).</summary>
        public static bool Unframe(string cmd, out int mainId, out int assistantId, out byte[] body)
        {
            mainId = assistantId = 0;
            body = new byte[0];
            byte[] all;
            try
            {
                all = System.Convert.FromBase64String(cmd.TrimEnd('%'));
            }
            catch (FormatException)
            {
                return false;
            }
            if (all.Length < 20)
            {
                return false;
            }
            byte[] h = new byte[20];
            Array.Copy(all, h, 20);
            body = new byte[all.Length - 20];
            Array.Copy(all, 20, body, 0, body.Length);
            object head = Read("NetMessageHead", h);
            mainId = GetInt(head, "bMainID");
            assistantId = GetInt(head, "bAssistantID");
            return true;
        }

        /// <summary>DataParse.AnalysisData of the named struct.</summary>
        public static object Read(string structName, byte[] body)
        {
            Type t = StructType(structName);
            MethodInfo m = typeof(DataParse).GetMethod("AnalysisData").MakeGenericMethod(t);
            return m.Invoke(null, new object[] { body });
        }

        /// <summary>Lists a struct's fields with their types (console "fields" command).</summary>
        public static string Describe(string structName)
        {
            Type t = StructType(structName);
            StringBuilder sb = new StringBuilder(t.FullName + " (" + Marshal.SizeOf(t) + " bytes):");
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                sb.Append(' ').Append(f.FieldType.Name).Append(' ').Append(f.Name).Append(';');
            }
            return sb.ToString();
        }
    }
}
