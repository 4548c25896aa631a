using System;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace Jalvabex.Ixverel.Weibo.Tools
{
    /// <summary>
    /// Reads the values of a parsed reply for the classes in Objects. A missing key or a null object
    /// gives null, or 0 for a number.
    /// </summary>
    public class JsonClassHelper
    {
        public static T GetJToken<T>(JObject obj, string key) where T : JToken
        {
            if (obj == null)
                return null;
            return obj[key] as T;
        }

        public static string ReadString(JValue value)
        {
            if (value == null || value.Value == null)
                return null;
            return Convert.ToString(value.Value, CultureInfo.InvariantCulture);
        }

        public static long ReadLong(JValue value)
        {
            if (value == null || value.Value == null)
                return 0;
            return Convert.ToInt64(value.Value, CultureInfo.InvariantCulture);
        }

        public static int ReadInteger(JValue value)
        {
            if (value == null || value.Value == null)
                return 0;
            return Convert.ToInt32(value.Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Builds a T through its constructor that takes a JObject.
        /// </summary>
        public static T ReadStronglyTypedObject<T>(JObject obj)
        {
            if (obj == null)
                return default(T);
            return (T)Activator.CreateInstance(typeof(T), obj);
        }

        /// <summary>
        /// Builds an array of the given array type, one element of T for each object of the array.
        /// </summary>
        public static Array ReadArray<T>(JArray array, Func<JObject, T> read, Type arrayType)
        {
            if (array == null)
                return null;
            Array result = Array.CreateInstance(arrayType.GetElementType(), array.Count);
            for (int i = 0; i < array.Count; i++)
            {
                result.SetValue(read(array[i] as JObject), i);
            }
            return result;
        }
    }
}
