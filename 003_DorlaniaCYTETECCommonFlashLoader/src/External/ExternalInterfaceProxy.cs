using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml.Linq;

using AxShockwaveFlashObjects;

namespace Dorlania.CYTETEC.Common.FlashLoader.External
{
    /// <summary>
    /// Carries ExternalInterface calls between the host and the movie in the player, in Flash's XML
    /// encoding: &lt;invoke name=".." returntype="xml"&gt;&lt;arguments&gt;..&lt;/arguments&gt;&lt;/invoke&gt;
    /// with string, number, true/false, null, array and object values.
    /// </summary>
    public class ExternalInterfaceProxy
    {
        public ExternalInterfaceProxy(AxShockwaveFlash flashControl)
        {
            _flashControl = flashControl;
            _flashControl.FlashCall += new _IShockwaveFlashEvents_FlashCallEventHandler(_flashControl_FlashCall);
        }

        /// <summary>
        /// Raised for each call that the movie makes. The handler's answer goes back to the movie.
        /// </summary>
        public event ExternalInterfaceCallEventHandler ExternalInterfaceCall;

        /// <summary>
        /// Calls a function in the movie and gives back its answer. The player throws when the
        /// movie has no such function.
        /// </summary>
        public object Call(string functionName, params object[] arguments)
        {
            StringBuilder request = new StringBuilder();
            request.Append("<invoke name=\"").Append(SecurityElement.Escape(functionName)).Append("\" returntype=\"xml\"><arguments>");
            if (arguments != null)
            {
                foreach (object argument in arguments)
                {
                    request.Append(encodeValue(argument));
                }
            }
            request.Append("</arguments></invoke>");

            string response = _flashControl.CallFunction(request.ToString());
            if (String.IsNullOrEmpty(response))
            {
                return null;
            }
            return decodeValue(XElement.Parse(response));
        }

        private void _flashControl_FlashCall(object sender, _IShockwaveFlashEvents_FlashCallEvent e)
        {
            ExternalInterfaceCall functionCall;
            try
            {
                XElement invoke = XElement.Parse(e.request);
                if (invoke.Name != "invoke")
                {
                    throw new FormatException(invoke.Name.ToString());
                }
                XElement arguments = invoke.Element("arguments");
                functionCall = new ExternalInterfaceCall((string)invoke.Attribute("name"),
                    arguments == null ? new object[0] : arguments.Elements().Select(decodeValue).ToArray());
            }
            catch
            {
                // The handlers take null arguments as a request they could not use.
                functionCall = new ExternalInterfaceCall(null, null);
            }

            object result = null;
            if (ExternalInterfaceCall != null)
            {
                result = ExternalInterfaceCall(this, new ExternalInterfaceCallEventArgs(functionCall));
            }
            _flashControl.SetReturnValue(encodeValue(result));
        }

        private static string encodeValue(object value)
        {
            if (value == null)
            {
                return "<null/>";
            }
            if (value is bool)
            {
                return (bool)value ? "<true/>" : "<false/>";
            }
            if (value is string)
            {
                return "<string>" + SecurityElement.Escape((string)value) + "</string>";
            }
            if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is float || value is double || value is decimal)
            {
                return "<number>" + Convert.ToString(value, CultureInfo.InvariantCulture) + "</number>";
            }
            if (value is IDictionary)
            {
                StringBuilder obj = new StringBuilder("<object>");
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    obj.Append("<property id=\"").Append(SecurityElement.Escape(entry.Key.ToString())).Append("\">")
                        .Append(encodeValue(entry.Value)).Append("</property>");
                }
                return obj.Append("</object>").ToString();
            }
            if (value is IEnumerable)
            {
                StringBuilder array = new StringBuilder("<array>");
                int index = 0;
                foreach (object item in (IEnumerable)value)
                {
                    array.Append("<property id=\"").Append(index++).Append("\">").Append(encodeValue(item)).Append("</property>");
                }
                return array.Append("</array>").ToString();
            }
            // Anything else goes as its text, as the emulator page gets it.
            return "<string>" + SecurityElement.Escape(value.ToString()) + "</string>";
        }

        private static object decodeValue(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "null":
                case "undefined":
                    return null;
                case "true":
                    return true;
                case "false":
                    return false;
                case "string":
                    return element.Value;
                case "number":
                    return Double.Parse(element.Value, CultureInfo.InvariantCulture);
                case "array":
                    return element.Elements("property").Select(p => decodeValue(p.Elements().First())).ToArray();
                case "object":
                    Dictionary<string, object> obj = new Dictionary<string, object>();
                    foreach (XElement property in element.Elements("property"))
                    {
                        obj[(string)property.Attribute("id")] = decodeValue(property.Elements().First());
                    }
                    return obj;
                default:
                    throw new FormatException(element.Name.ToString());
            }
        }

        #region Instance variables

        private AxShockwaveFlash _flashControl;

        #endregion
    }
}
