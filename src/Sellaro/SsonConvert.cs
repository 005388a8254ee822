using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace Sellaro.Sson
{
    public static class SsonConvert
    {
        /// <summary>
        /// Splits the line and gives the fields in turn to the properties ordered by their number;
        /// the values go through Json.NET, so the properties' converters apply.
        /// </summary>
        public static T DeserializeObject<T>(string line, string separator)
        {
            var fields = line.Split(separator);
            var properties = typeof(T).GetProperties()
                .Select(p => new { p.Name, Attribute = p.GetCustomAttribute<SsonPropertyAttribute>() })
                .Where(p => p.Attribute != null)
                .OrderBy(p => p.Attribute.Number);
            var json = new JObject();
            foreach (var (property, value) in properties.Zip(fields))
            {
                json[property.Name] = value.Trim();
            }
            return json.ToObject<T>();
        }
    }
}
