// Stand-in for XML-RPC.NET (CookComputing.XmlRpc), which no registry here serves: just what CytavoProxy
// uses. Real XML-RPC methodCall/methodResponse over HTTP; a returned struct is mapped onto the
// proxy method's return type field by field.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace CookComputing.XmlRpc
{
	public class XmlRpcStruct : Hashtable { }

	[AttributeUsage(AttributeTargets.Method)]
	public class XmlRpcMethodAttribute : Attribute
	{
		public string Method { get; }
		public XmlRpcMethodAttribute(string method) { Method = method; }
	}

	public class XmlRpcFaultException : Exception
	{
		public int FaultCode { get; }
		public string FaultString { get; }
		public XmlRpcFaultException(int faultCode, string faultString) : base(faultString) { FaultCode = faultCode; FaultString = faultString; }
	}

	public class XmlRpcClientProtocol
	{
		static readonly HttpClient http = new HttpClient();

		public string Url { get; set; }

		// Calls the proxy's method of that name (or with that XmlRpcMethod) on the server at Url.
		public object Invoke(string MethodName, params object[] Parameters)
		{
			var method = GetType().GetMethods().First(m => m.Name == MethodName || m.GetCustomAttribute<XmlRpcMethodAttribute>()?.Method == MethodName);
			string remote = method.GetCustomAttribute<XmlRpcMethodAttribute>()?.Method ?? MethodName;
			var call = new XElement("methodCall", new XElement("methodName", remote),
				new XElement("params", Parameters.Select(p => new XElement("param", Serialize(p)))));
			var request = new HttpRequestMessage(HttpMethod.Post, Url)
			{
				Content = new StringContent(call.ToString(SaveOptions.DisableFormatting), Encoding.UTF8, "text/xml"),
			};
			using var response = http.Send(request);
			response.EnsureSuccessStatusCode();
			var body = XDocument.Load(response.Content.ReadAsStream()).Root;
			var fault = body.Element("fault");
			if (fault != null)
			{
				var f = (Hashtable)Deserialize(fault.Element("value"));
				throw new XmlRpcFaultException(Convert.ToInt32(f["faultCode"]), Convert.ToString(f["faultString"]));
			}
			return Map(Deserialize(body.Element("params").Element("param").Element("value")), method.ReturnType);
		}

		static object Map(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (value is Hashtable s && !typeof(IDictionary).IsAssignableFrom(type))
			{
				object result = Activator.CreateInstance(type);
				foreach (var field in type.GetFields())
					if (s.ContainsKey(field.Name)) field.SetValue(result, Map(s[field.Name], field.FieldType));
				return result;
			}
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Only strings and booleans can be sent here; any other argument throws ArgumentException,
		/// while XML-RPC.NET also sends ints, doubles, dates, arrays and structs.
		/// </summary>
		static XElement Serialize(object value)
		{
			object content = value switch
			{
				string s => new XElement("string", s),
				bool b => new XElement("boolean", b ? 1 : 0),
				_ => throw new ArgumentException("no XML-RPC type for " + value),
			};
			return new XElement("value", content);
		}

		/// <summary>
		/// A reply holding arrays, doubles, dates or base64 throws FormatException here, where
		/// XML-RPC.NET decodes them.
		/// </summary>
		static object Deserialize(XElement value)
		{
			var typed = value.Elements().FirstOrDefault();
			if (typed == null) return value.Value;
			switch (typed.Name.LocalName)
			{
				case "i4": case "int": return int.Parse(typed.Value, CultureInfo.InvariantCulture);
				case "boolean": return typed.Value.Trim() == "1";
				case "string": return typed.Value;
				case "struct":
					var s = new XmlRpcStruct();
					foreach (var member in typed.Elements("member"))
						s[member.Element("name").Value] = Deserialize(member.Element("value"));
					return s;
				default: throw new FormatException("unknown XML-RPC type " + typed.Name);
			}
		}
	}
}
