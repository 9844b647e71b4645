// Stands in for PlistCS: property-list XML written and read through the plist-cil package, arrays read back as List<object>.
using System.Collections.Generic;
using System.IO;
using Claunia.PropertyList;

namespace PlistCS
{
    public static class Plist
    {
        public static void writeXml(object value, string path)
        {
            PropertyListParser.SaveAsXml(NSObject.Wrap(value), new FileInfo(path));
        }

        public static object readPlist(string path)
        {
            return ToPlain(PropertyListParser.Parse(new FileInfo(path)));
        }

        static object ToPlain(NSObject value)
        {
            NSDictionary dict = value as NSDictionary;
            if (dict != null)
            {
                Dictionary<string, object> result = new Dictionary<string, object>();
                foreach (KeyValuePair<string, NSObject> pair in dict)
                    result.Add(pair.Key, ToPlain(pair.Value));
                return result;
            }
            NSArray array = value as NSArray;
            if (array != null)
            {
                List<object> result = new List<object>();
                foreach (NSObject item in array)
                    result.Add(ToPlain(item));
                return result;
            }
            return value.ToObject();
        }
    }
}
