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
            PropertyListParser.SaveAsXml(ToNS(value), new FileInfo(path));
        }

        // As PlistCS writes them: a null value is an empty string.
        static NSObject ToNS(object value)
        {
            if (value == null)
                return new NSString(string.Empty);
            IDictionary<string, object> dict = value as IDictionary<string, object>;
            if (dict != null)
            {
                NSDictionary result = new NSDictionary();
                foreach (KeyValuePair<string, object> pair in dict)
                    result.Add(pair.Key, ToNS(pair.Value));
                return result;
            }
            IList<object> list = value as IList<object>;
            if (list != null)
            {
                NSArray result = new NSArray();
                foreach (object item in list)
                    result.Add(ToNS(item));
                return result;
            }
            return NSObject.Wrap(value);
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
