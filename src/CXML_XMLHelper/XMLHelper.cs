/*
 * Stores one entry of a two-level dictionary as attributes of an XML element and reads it back.
 * Each inner key becomes an attribute named with the "other_" prefix plus the key encoded as a
 * legal XML local name. Reading skips the element's other attributes and decodes the names back to
 * the original keys.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace CXML_XMLHelper
{
    /// <summary>
    /// 附加属性数据（外层键 -> { 属性名 -> 属性值 }）的读写。数据存为节点上带前缀的属性，
    /// 所以节点的内容被替换后仍在。
    /// </summary>
    public static class XMLHelper
    {
        private const string Prefix = "other_";

        /// <summary>
        /// 把 infos[key]（如有）写入 element
        /// </summary>
        public static void New_SetOtherData(XmlElement element, string key, Dictionary<string, Dictionary<string, string>> infos)
        {
            Dictionary<string, string> data;
            if (!infos.TryGetValue(key, out data)) return;
            foreach (var item in data)
            {
                // EncodeLocalName escapes characters not allowed in a name, for example a space
                // becomes _x0020_, so any key gives a legal attribute name.
                element.SetAttribute(Prefix + XmlConvert.EncodeLocalName(item.Key), item.Value);
            }
        }

        /// <summary>
        /// 读回 element 上属性名以 name 开头的附加数据（name 为 "" 时全部），没有则为空
        /// </summary>
        public static Dictionary<string, string> New_GetOtherData(XmlElement element, string name)
        {
            var data = new Dictionary<string, string>();
            foreach (XmlAttribute attribute in element.Attributes)
            {
                if (!attribute.Name.StartsWith(Prefix, StringComparison.Ordinal)) continue;
                string key = XmlConvert.DecodeName(attribute.Name.Substring(Prefix.Length));
                if (key.StartsWith(name, StringComparison.Ordinal)) data[key] = attribute.Value;
            }
            return data;
        }

        public static void New_GetOtherDatas(Dictionary<string, Dictionary<string, string>> infos, string key, Dictionary<string, string> data)
        {
            // Stores the given dictionary instance itself, replacing any earlier entry under key,
            // so later changes to data show up in infos.
            infos[key] = data;
        }

        /// <summary>
        /// data[key]，没有则为 ""
        /// </summary>
        public static string New_GetDictionaryData(Dictionary<string, string> data, string key)
        {
            string value;
            return data.TryGetValue(key, out value) ? value : "";
        }
    }
}
