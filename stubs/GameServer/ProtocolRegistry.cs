// Stands in for the game's servers: finds every protocol of part 002 (a class with a const
// eProtocolCode ProtocolCode and a nested Request type, and a Response type unless it is a log record)
// by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace GameServer
{
    public sealed class ProtocolInfo
    {
        public eProtocolCode Code;
        public string Name;
        public Type Request, Response;
    }

    public sealed class ProtocolRegistry
    {
        readonly Dictionary<eProtocolCode, ProtocolInfo> byCode = new Dictionary<eProtocolCode, ProtocolInfo>();

        public int Count { get { return byCode.Count; } }
        public IEnumerable<ProtocolInfo> All { get { return byCode.Values; } }

        public ProtocolRegistry(Assembly assembly)
        {
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            // The protocol library's own classes first, so a copy elsewhere never hides them.
            foreach (var type in types.OrderBy(t => t.Namespace != null && t.Namespace.StartsWith("PelveBex.EvilOfDarkness.Protocol") ? 0 : 1))
            {
                var field = type.GetField("ProtocolCode", BindingFlags.Public | BindingFlags.Static);
                if (field == null || !field.IsLiteral || field.FieldType != typeof(eProtocolCode)) continue;
                var request = type.GetNestedType("Request");
                var response = type.GetNestedType("Response");
                if (request == null) continue;
                var code = (eProtocolCode)field.GetRawConstantValue();
                if (!byCode.ContainsKey(code))
                    byCode[code] = new ProtocolInfo { Code = code, Name = type.Name, Request = request, Response = response };
            }
        }

        public ProtocolInfo Find(eProtocolCode code)
        {
            ProtocolInfo info;
            return byCode.TryGetValue(code, out info) ? info : null;
        }

        public static string Kind(ProtocolInfo info)
        {
            if (typeof(ProtocolAuthRequest).IsAssignableFrom(info.Request)) return "auth";
            if (typeof(ProtocolBillingRequest).IsAssignableFrom(info.Request)) return "billing";
            return "game";
        }
    }
}
