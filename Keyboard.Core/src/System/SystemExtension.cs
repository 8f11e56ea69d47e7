/*
 * Extension methods placed in the System namespace, so they reach any file that imports System.
 * They cover lenient conversion of an object's ToString text into numbers, booleans and decimal;
 * pixel-format checks and byte, stream and format conversions for System.Drawing images; and enum
 * text through DescriptionAttribute, where GetLocalize, GetDescription, GetEnumName and
 * ToEnumArrayList share GetDescriptAttr. They also cover queue, dictionary and sequence helpers,
 * reflection queries on generic types and members, and copying the TypeDescriptor properties of a
 * class type T into DataTable rows. Most converters swallow failures and return a default or null
 * instead of throwing.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

namespace System
{
    public static class SystemExtension
    {
        #region 类型转换

        /// <summary>
        /// 转为int类型（Int32）
        /// 特殊情况：-25f.ParseInt() 返回-25； -25.6f.ParseInt() 返回-25；
        /// </summary>
        /// <param name="input"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static int ParseInt(this object input, int defaultValue = 0)
        {
            // Null input returns the default at once. Any other value is parsed from its ToString
            // text with the current culture.
            int i;
            if (input == null)
                return defaultValue;
            // When Parse throws, TryParse runs on the same text, and the default is used if that
            // also fails. Text with a decimal point such as "3.5", or a value beyond Int32 range,
            // therefore ends up as the default.
            try
            {
                return int.Parse(input.ToString());
            }
            catch (Exception)
            {
                if (!int.TryParse(input.ToString(), out i))
                {
                    i = defaultValue;
                }

                ;
            }

            return i;
        }

        /// <summary>
        /// 转为long类型（Int64）
        /// </summary>
        /// <param name="input"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static long ParseLong(this object input, long defaultValue = 0)
        {
            if (input == null)
                return defaultValue;
            long l;
            // Integer style only: "42" and " -7 " parse, while "1,000", "2.5" or a value outside
            // Int64 range give the default.
            if (!long.TryParse(input.ToString(), out l))
            {
                l = defaultValue;
            }

            ;
            return l;
        }

        /// <summary>
        /// 转为Double类型
        /// </summary>
        /// <param name="input"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static double ParseDouble(this object input, double defaultValue = 0)
        {
            if (input == null)
                return defaultValue;
            double l;
            // Parsing uses the current culture. A double input's own ToString text round-trips,
            // but text written with another culture's decimal separator can parse to a different
            // number or fall back to the default.
            if (!double.TryParse(input.ToString(), out l))
            {
                l = defaultValue;
            }

            ;
            return l;
        }

        /// <summary>
        /// 转为float类型（Single）
        /// </summary>
        /// <param name="input"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static float ParseFloat(this object input, float defaultValue = 0)
        {
            if (input == null)
                return defaultValue;
            float l;
            // Same culture rules as ParseDouble, with the result held in single precision, so
            // "0.1" comes back as the nearest float.
            if (!float.TryParse(input.ToString(), out l))
            {
                l = defaultValue;
            }

            ;
            return l;
        }

        public static bool ParseBoolen(this object input, bool defaultValue = false)
        {
            if (input == null)
                return defaultValue;
            bool l;
            // bool.TryParse accepts only "True" or "False", in any letter case and with
            // surrounding whitespace. "1", "0" or "yes" give the default.
            if (!bool.TryParse(input.ToString(), out l))
            {
                l = defaultValue;
            }

            ;
            return l;
        }

        /// <summary>
        /// Powers of ten from 10^0 to 10^9, indexed by exponent. ParseDecimal uses them to shift
        /// the value read from the first 19 characters left past the digits read after them.
        /// </summary>
        private static readonly int[] Powof10 = new int[]
        {
            1,
            10,
            100,
            1000,
            10000,
            100000,
            1000000,
            10000000,
            100000000,
            1000000000
        };

        /// <summary>
        /// 转换为decimal类型
        /// 补充：超过28位的字符串只取前28位.
        /// </summary>
        /// <param name="value"> 要转换的字符串 </param>
        /// <param name="defaultDecimal">缺省值</param>
        public static decimal ParseDecimal(this object value, decimal defaultDecimal = 0)
        {
            if (value == null)
                return defaultDecimal;

            // The text must hold only digits, an optional leading '-' and at most one '.'. No
            // other character is checked: each non-dot character simply adds (ch - '0') as a digit
            // value.
            string s = value.ToString();
            int l = s.Length;
            if (l == 0)
                return defaultDecimal;

            bool sign = false;
            long lo = 0;
            int i = 0;
            if (s[0] == '-')
            {
                sign = true;
                i = 1;
            }

            // Up to 19 characters, all digits are gathered into one long. scale records where the
            // dot was, so that l - scale is the count of digits after it.
            if (l <= 19)
            {
                int scale = l;
                for (; i < l; i++)
                {
                    var ch = s[i];
                    if (ch == '.')
                    {
                        scale = i + 1;
                    }
                    else
                    {
                        lo = lo * 10 + (ch - '0');
                    }
                }

                // The long is split into its low and high 32 bits for the decimal constructor.
                // Example "-12.34": sign is set, lo becomes 1234, and the dot at index 3 sets
                // scale to 4, so 6 - 4 = 2 gives -12.34. With no dot, scale stays l and the
                // result's scale is 0.
                return new decimal((int)lo, (int)(lo >> 32), 0, sign, (byte)(l - scale));
            }
            else
            {
                // Longer text is cut to its first 28 characters and then split. Characters 0-18 go
                // into the long lo, and characters 19 onward go into the int mid, which holds at
                // most nine digits.
                if (l > 28)
                {
                    l = 28;
                }

                int intScale = l;
                int slen2;
                bool isHaveDot;
                // This loop stops at index 19 whatever the sign, so with a leading '-' lo takes
                // one digit fewer.
                for (; i < 19; i++)
                {
                    var ch = s[i];
                    if (ch == '.')
                    {
                        intScale = i + 1;
                    }
                    else
                    {
                        lo = lo * 10 + (ch - '0');
                    }
                }

                int mid = 0;
                isHaveDot = false;
                // A dot here is noted in isHaveDot, because the tail then has one character fewer
                // that is a digit, which lowers the power of ten used below.
                for (int n = 19; n < l; n++)
                {
                    var ch = s[n];
                    if (ch == '.')
                    {
                        intScale = n + 1;
                        isHaveDot = true;
                    }
                    else
                    {
                        mid = mid * 10 + (ch - '0');
                    }
                }

                // slen2 counts the digits after the dot within the kept characters and serves as
                // the scale of both parts.
                slen2 = l - intScale;

                // lo is shifted by ten to the number of digits in the tail, and mid is added.
                // Example "1234567890123456789012.5" (24 characters): lo is 1234567890123456789,
                // mid reads "012.5" as 125, and intScale is 23, so slen2 is 1. Then
                // 123456789012345678.9 times 10^(24-20) plus 12.5 gives 1234567890123456789012.5.
                return ((new decimal((int)lo, (int)(lo >> 32), 0, sign, (byte)slen2))) *
                       (decimal)Powof10[l - (isHaveDot ? 20 : 19)] + new decimal(mid, 0, 0, sign, (byte)slen2);
            }
        }

        /// <summary>
        /// Matching is a case-sensitive EndsWith on the bare letters, so "photo.PNG" is false, and
        /// any name ending in "png", with or without a dot, is true.
        /// </summary>
        public static bool IsImageFileByExt(this string filename)
        {
            if (string.IsNullOrEmpty(filename))
            {
                return false;
            }

            var extNames = new List<string>() {"bmp", "jpg", "jpeg", "png"};
            return extNames.Any(x => filename.EndsWith(x));
        }

        public static bool Is8Bitmap(this object input)
        {
            // Null or any non-Bitmap object falls through to false, as does a PixelFormat read
            // that throws.
            try
            {
                if (input is Bitmap bmp)
                {
                    return bmp.PixelFormat == PixelFormat.Format8bppIndexed;
                }
            }
            catch (Exception e)
            {
                return false;
            }

            return false;
        }

        public static bool Is24Bitmap(this object input)
        {
            // Same rules as Is8Bitmap, for 24-bit RGB.
            try
            {
                if (input is Bitmap bmp)
                {
                    return bmp.PixelFormat == PixelFormat.Format24bppRgb;
                }
            }
            catch (Exception e)
            {
                return false;
            }

            return false;
        }

        public static bool Is8Or24Bitmap(this object input)
        {
            // True for either 8-bit indexed or 24-bit RGB. A failure is also written to the debug
            // output before false is returned.
            try
            {
                if (input is Bitmap bmp)
                {
                    return bmp.PixelFormat == PixelFormat.Format8bppIndexed ||
                           bmp.PixelFormat == PixelFormat.Format24bppRgb;
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine($"xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx 校验图片格式出错 xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx:{e}");
                return false;
            }

            return false;
        }


        public static string SubStringRWidth(this string input, int len = 4)
        {
            // Returns the last len characters, e.g. "ABCDEF" with len 4 gives "CDEF". Null, blank,
            // or text no longer than len is returned as is.
            if (string.IsNullOrWhiteSpace(input) || input.Length <= len)
                return input;

            var startindex = input.Length - len;
            return input.Substring(startindex, len);
        }

        public static Image ToValidImage(this Image input, Image defaultImage = null)
        {
            // Falls back to defaultImage, which may itself be null, whenever IsValidImage rejects
            // the input.
            return input.IsValidImage() ? input : defaultImage;
        }

        public static bool IsValidImage(this Image input)
        {
            try
            {
                // A PixelFormat of 0 (Undefined) counts as invalid, and so does any exception
                // raised while reading it.
                return input != null && input.PixelFormat != 0;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        public static ImageFormat ToImageFormat(this string imageFormat)
        {
            // Comparison ignores case. Blank input and any other name, such as "gif", map to Bmp.
            if (string.IsNullOrWhiteSpace(imageFormat))
                return ImageFormat.Bmp;

            if (imageFormat.ToLower() == "bmp")
                return ImageFormat.Bmp;
            if (imageFormat.ToLower() == "png")
                return ImageFormat.Png;

            if (imageFormat.ToLower() == "jpg" || imageFormat.ToLower() == "jpeg")
                return ImageFormat.Jpeg;

            return ImageFormat.Bmp;
        }

        public static byte[] ToBytes(this Image input)
        {
            try
            {
                // Whatever the source format, the bytes are always PNG-encoded. An invalid image
                // or a failed save returns null.
                if (!input.IsValidImage())
                    return null;

                //bmp=>png
                using (MemoryStream ms = new MemoryStream())
                {
                    input.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public static Stream ToStream(this Image input, ImageFormat format)
        {
            try
            {
                if (!input.IsValidImage())
                    return null;

                // The caller owns the returned MemoryStream. Position is rewound to 0 so that
                // reading starts at the beginning of the saved image.
                var ms = new MemoryStream();
                ;
                input.Save(ms, format);
                ms.Position = 0;
                return ms;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public static Image ToImage(this byte[] input)
        {
            try
            {
                if (input == null)
                    return null;
                // ImageConverter decodes the bytes in whatever image format they hold. Null input,
                // or bytes it cannot decode, return null.
                ImageConverter imgconverter = new ImageConverter();
                return (Image)imgconverter.ConvertFrom(input);
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public static string Join(this IEnumerable<string> inputs, char splitChar = ',')
        {
            if (inputs == null)
                return string.Empty;

            // Each item is written followed by splitChar, and the result is then trimmed of
            // splitChar at both ends, so {"a","b"} gives "a,b". This also strips splitChar from
            // the outer ends of the first and last items and drops empty items at either end: {"",
            // "a"} gives "a".
            var sb = new StringBuilder();
            foreach (var item in inputs)
            {
                sb.AppendFormat("{0}{1}", item, splitChar);
            }

            return sb.ToString().Trim(splitChar);
        }

        /// <summary>
        /// Conditioned query
        /// </summary>
        public static IEnumerable<T> WhereIf<T>(this IEnumerable<T> source, bool condition,
            Func<T, bool> predicate) =>
            condition ? source.Where(predicate) : source;

        /// <summary>
        /// Distinct by property
        /// </summary>
        public static IEnumerable<T> DistinctBy<T>(this IEnumerable<T> list, Func<T, object> propertySelector) =>
            list.GroupBy(propertySelector).Select(x => x.First());


        /// <summary>
        /// 获取枚举的多语言名称
        /// </summary>
        /// <param name="enumName"></param>
        /// <returns></returns>
        public static string GetLocalize(this Enum enumName)
        {
            if (Thread.CurrentThread.CurrentUICulture.Name.Contains("zh-cn"))
            {
            }

            //获取类型
            string str;
            // The enum value's name picks its public field. A combined flags value ("A, B") or an
            // undefined number matches no field, so GetDescriptAttr returns null and that text
            // itself is returned.
            FieldInfo fieldInfo = enumName.GetType().GetField(enumName.ToString());

            DescriptionAttribute[] arrDesc = GetDescriptAttr(fieldInfo);

            if (arrDesc?.Length > 0)

                str = arrDesc[0].Description;
            else
                str = enumName.ToString();

            return str;
        }

        /// <summary>
        /// 获取枚举名称
        /// </summary>
        /// <param name="enumName"></param>
        /// <returns></returns>
        public static string GetDescription(this Enum enumName)
        {
            string str;
            // Same lookup as GetLocalize: the first DescriptionAttribute on the value's field
            // wins, otherwise the ToString name is returned.
            FieldInfo fieldInfo = enumName.GetType().GetField(enumName.ToString());

            DescriptionAttribute[] arrDesc = GetDescriptAttr(fieldInfo);

            if (arrDesc?.Length > 0)

                str = arrDesc[0].Description;
            else
                str = enumName.ToString();

            return str;
        }

        /// <summary>
        /// 获取枚举字段 Attr
        /// </summary>
        /// <param name="fieldInfo"></param>
        /// <returns></returns>
        public static DescriptionAttribute[] GetDescriptAttr(this FieldInfo fieldInfo)
        {
            // A null field gives null. Otherwise the result is the attributes declared directly on
            // the field, which may be an empty array.
            if (fieldInfo != null)
            {
                return (DescriptionAttribute[])fieldInfo.GetCustomAttributes
                    (typeof(DescriptionAttribute), false);
            }

            return null;
        }

        public static T GetEnumName<T>(string description)
        {
            Type type = typeof(T);
            // Fields with a DescriptionAttribute match only on its text, never on their name;
            // fields without one match on their name. Comparison is exact and case-sensitive, and
            // the first match in GetFields order wins. No match throws ArgumentException.
            foreach (var field in type.GetFields())
            {
                DescriptionAttribute[] arrDesc = GetDescriptAttr(field);

                if (arrDesc?.Length > 0)
                {
                    if (arrDesc[0].Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }

            throw new ArgumentException(string.Format("{0} 未能找到对应的枚举.", description), "Description");
        }

        /// <summary>
        /// 枚举转换为ArrayList
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static List<KeyValuePair<Enum, string>> ToEnumArrayList(this Type type)
        {
            // Non-enum types return null. Pairs follow Enum.GetValues order, which sorts by the
            // values' unsigned magnitude rather than declaration order.
            if (type.IsEnum)
            {
                var list = new List<KeyValuePair<Enum, string>>();
                Array enumValues = Enum.GetValues(type);
                foreach (Enum value in enumValues)
                {
                    list.Add(new KeyValuePair<Enum, string>(value,
                        GetDescription(value)));
                }

                return list;
            }

            return null;
        }

        /// <summary>
        /// GetOrAdd
        /// </summary>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key,
            TValue value)
        {
            // An existing entry is kept and the passed value ignored; only a missing key is added.
            // The returned value may therefore differ from the argument.
            if (key == null) throw new ArgumentNullException("key");

            if (!dictionary.ContainsKey(key))
            {
                dictionary.Add(key, value);
            }

            return dictionary[key];
        }

        public static void Clear<T>(this ConcurrentQueue<T> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            // Dequeues until the queue is seen empty, disposing each IDisposable item. Items
            // enqueued by other threads in the meantime are removed too.
            while (!collection.IsEmpty)
            {
                T item;
                if (collection.TryDequeue(out item))
                {
                    if (item is IDisposable disposable)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// 清除BlockingCollection缓存
        /// </summary>
        /// <param name="blockingCollection"></param>
        public static void Clear<T>(this BlockingCollection<T> blockingCollection)
        {
            if (blockingCollection == null)
            {
                throw new ArgumentNullException(nameof(blockingCollection));
            }

            // TryTake without a timeout does not block, so the loop ends once Count reaches 0.
            // Each taken IDisposable item is disposed, and other items are simply dropped.
            while (blockingCollection.Count > 0)
            {
                T item;
                if (blockingCollection.TryTake(out item))
                {
                    if (item is IDisposable disposable)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Convert to Binary
        /// </summary>
        public static BitArray ToBinary(this int numeral) => new BitArray(new[] {numeral});

        /// <summary>
        /// Convert to int
        /// </summary>
        public static int ToInt(this BitArray binary)
        {
            // More than 32 bits cannot fit one int. A shorter array fills the low bits, with index
            // 0 as the least significant, so ToBinary of 5 (bits 0 and 2 set) converts back to 5.
            if (binary == null) throw new ArgumentNullException("binary");
            if (binary.Length > 32) throw new ArgumentException("must be at most 32 bits long");

            int[] result = new int[1];
            binary.CopyTo(result, 0);
            return result[0];
        }

        public static (double Hue, double Saturation, double Value) ToHSV(this Color color)
        {
            int max = Math.Max(color.R, Math.Max(color.G, color.B));
            int min = Math.Min(color.R, Math.Min(color.G, color.B));

            // Hue is Color.GetHue in degrees 0-360. Saturation is 1 - min/max, and is 0 for black,
            // which avoids dividing by zero. Value is max/255. Example (255,128,0): max 255 and
            // min 0 give saturation 1, value 1 and a hue of about 30.
            return (color.GetHue(), max == 0 ? 0 : 1d - 1d * min / max, max / 255d);
        }

        /// <summary>
        /// Check whether the type is dictionary
        /// </summary>
        public static bool IsDictionary(this Type type)
        {
            // A non-generic type is judged by walking its base types, so a class deriving from
            // Dictionary<string,int> is true. A generic type is judged only through its own
            // generic definition, without that walk.
            if (type == null) return false;
            if (!type.IsGenericType)
            {
                return type.BaseType != null && type.BaseType.IsDictionary();
            }

            Type genericTypeDefinition = type.GetGenericTypeDefinition();
            return genericTypeDefinition.IsAssignableFrom(typeof(Dictionary<,>)) ||
                   genericTypeDefinition.IsAssignableFrom(typeof(IDictionary<,>));
        }

        /// <summary>
        /// Get dictionary value
        /// </summary>
        public static object GetDictionaryValue(this Type dicType, object value, string dicKey)
        {
            object result = null;
            try
            {
                // Reads the indexer property named Item, with dicKey as its argument. Any failure,
                // such as a missing key, an ambiguous indexer or a non-string key type, yields
                // null.
                return dicType.GetProperty("Item").GetValue(value, new[] {dicKey});
            }
            catch (Exception)
            {
                return result;
            }
        }

        /// <summary>
        /// Get property or filed value
        /// </summary>
        public static object GetPropertyOrFieldValue(this Type valueType, object value, string name)
        {
            try
            {
                // A public property is tried first, then a public field, by case-sensitive name.
                // When neither exists, or reading throws, null is returned.
                var propertyInfo = valueType.GetProperty(name);
                if (propertyInfo != null) return propertyInfo.GetValue(value);
                var fieldInfo = valueType.GetField(name);
                return fieldInfo != null ? fieldInfo.GetValue(value) : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary> 
        /// object is in values 
        /// </summary> 
        public static bool IsOneOf<T>(this T obj, T[] values, IEqualityComparer<T> equalityComparer = null)
        {
            // Null or empty values give false. A null comparer means the default equality for T.
            if (values == null || values.Length == 0) return false;
            return values.Contains(obj, equalityComparer);
        }

        /// <summary>
        /// IsImplementedGeneric
        /// </summary>
        public static bool IsImplementedGeneric(this Type type, Type generic)
        {
            if (type == null || generic == null) return false;
            // Interfaces, including inherited ones, are checked first, then the type itself and
            // each base class up to object. Example: List<int> with IEnumerable<> is true through
            // its interfaces, and a class derived from List<int> with List<> is true through the
            // base walk.
            bool result = type.GetInterfaces().Any(x => x.IsTheRawGenericType(generic));
            if (result) return true;
            while (type != null && type != typeof(object))
            {
                result = type.IsTheRawGenericType(generic);
                if (result) return true;
                type = type.BaseType;
            }

            return false;
        }

        /// <summary>
        /// IsTheRawGenericType
        /// </summary>
        public static bool IsTheRawGenericType(this Type type, Type generic)
        {
            if (type == null || generic == null) return false;
            // A generic type is reduced to its open definition before comparing, so generic must
            // be the open form. Passing List<int> as generic matches no generic type, while List<>
            // matches List<int>.
            return generic == (type.IsGenericType ? type.GetGenericTypeDefinition() : type);
        }

        public static DataTable ToDataTable<T>(this IList<T> lst) where T : class
        {
            Type t = typeof(T);
            var dt = new DataTable(t.Name);
            // Columns come from the static type T, not from each item's runtime type. A Nullable<>
            // property takes a column of its underlying type, and a null value is stored as DBNull.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(t);

            foreach (PropertyDescriptor info in properties)
            {
                dt.Columns.Add(info.Name, Nullable.GetUnderlyingType(info.PropertyType) ?? info.PropertyType);
            }

            // Each item becomes one row, with values assigned by column name. An empty list gives
            // a table with columns and no rows.
            foreach (T entity in lst)
            {
                DataRow dataRow = dt.NewRow();
                foreach (PropertyDescriptor info in properties)
                {
                    dataRow[info.Name] = info.GetValue(entity) ?? DBNull.Value;
                }

                dt.Rows.Add(dataRow);
            }

            return dt;
        }

        public static DataRow ToDataRow<T>(this T item) where T : class
        {
            Type t = typeof(T);
            var dt = new DataTable(t.Name);
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(t);
            foreach (PropertyDescriptor info in properties)
            {
                dt.Columns.Add(info.Name, Nullable.GetUnderlyingType(info.PropertyType) ?? info.PropertyType);
            }

            // The row is returned detached, not added to Rows. Its Table property still reaches
            // the one-off table that holds the columns.
            DataRow dataRow = dt.NewRow();
            foreach (PropertyDescriptor info in properties)
            {
                dataRow[info.Name] = info.GetValue(item) ?? DBNull.Value;
            }

            return dataRow;
        }

        public static DataRowView ToDataRowView<T>(this T item) where T : class
        {
            Type t = typeof(T);
            var dt = new DataTable(t.Name);
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(t);
            foreach (PropertyDescriptor info in properties)
            {
                dt.Columns.Add(info.Name, Nullable.GetUnderlyingType(info.PropertyType) ?? info.PropertyType);
            }

            // AddNew leaves the row pending in the view until the caller calls EndEdit; CancelEdit
            // discards it.
            DataRowView dataRow = dt.DefaultView.AddNew();
            foreach (PropertyDescriptor info in properties)
            {
                dataRow[info.Name] = info.GetValue(item) ?? DBNull.Value;
            }

            return dataRow;
        }

        public static void CopyToDataRowView<T>(this T item, DataRowView rowView) where T : class
        {
            Type t = typeof(T);
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(t);
            // Values go by property name into the existing view, so each public property of T
            // needs a column of that name and a compatible type there. Null becomes DBNull.
            foreach (PropertyDescriptor info in properties)
            {
                rowView[info.Name] = info.GetValue(item) ?? DBNull.Value;
            }
        }

        private static DataTable CreateTable<T>() where T : class
        {
            Type t = typeof(T);
            var dt = new DataTable(t.Name);
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(t);

            // Builds the same empty schema as ToDataTable: one column per property of T, with
            // nullable types unwrapped.
            foreach (PropertyDescriptor info in properties)
            {
                dt.Columns.Add(info.Name, Nullable.GetUnderlyingType(info.PropertyType) ?? info.PropertyType);
            }

            return dt;
        }

        #endregion
    }
}
