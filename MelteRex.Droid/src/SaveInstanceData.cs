/*
 * Wraps a single value of a few kinds so it can travel through an Android Parcel. The object
 * constructor sorts the value into Type and one backing field (String, Int, Bool or Double), and
 * Data converts it back. WriteToParcel and the nested creator write and read all five fields in
 * the same order, so a restored instance matches the one written.
 */
using System;
using ObveDex.Mobile.DataExchange;
using Javax.Xml.Parsers;
using Android.Locations;
using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using ObveDex.Mobile.DBManager;
using Android.OS;
using Android.Runtime;
using Java.Interop;

namespace MelteRex.Droid
{
    public class SaveInstanceData : Java.Lang.Object, IParcelable
    {
        #region ==================== プロパティ ====================
        /// <summary>
        /// EMPTY is -1 and marks an instance with no value. The other members take 0 to 6 in
        /// declaration order and travel through the parcel as their int value, so reordering them
        /// changes what a written parcel decodes to.
        /// </summary>
        public enum DataType
        {
            String,
            Int,
            Bool,
            Distance,
            Angle,
            Temperature,
            Pressure,
            EMPTY = -1,
        }

        public DataType Type { get; set; }

        /// <summary>
        /// Angle, Distance, Pressure and Temperature are all kept in Double and rebuilt with an
        /// explicit cast; EMPTY or any unlisted value returns null.
        /// </summary>
        public object Data
        {
            get
            {
                switch (Type)
                {
                    case DataType.String:
                        return String;

                    case DataType.Int:
                        return Int;

                    case DataType.Bool:
                        return Bool;

                    case DataType.Angle:
                        return (Angle)Double;

                    case DataType.Distance:
                        return (Distance)Double;

                    case DataType.Pressure:
                        return (Pressure)Double;

                    case DataType.Temperature:
                        return (Temperature)Double;

                    default:
                        break;
                }

                return null;
            }
        }

        public string String { get; set; }
        public int Int { get; set; }
        public bool Bool { get; set; }
        public double Double { get; set; }

        public int DescribeContents()
        {
            // 0 reports that the parcel content holds no special objects such as file descriptors.
            return 0;
        }

        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            // Field order is Type, String, Int, Bool, Double, and CreateFromParcel must read in
            // exactly this order; Bool goes out as 1 or 0.
            dest.WriteInt((int)Type);
            dest.WriteString(String);
            dest.WriteInt(Int);
            dest.WriteInt(Convert.ToInt32(Bool));
            dest.WriteDouble(Double);
        }

        /// <summary>
        /// ExportField publishes the returned creator as the static CREATOR field that Android
        /// looks up to rebuild instances from a Parcel.
        /// </summary>
        [ExportField("CREATOR")]
        public static IParcelableCreator GetCreator()
        {
            return new CardParcelableCreator();
        }

        class CardParcelableCreator : Java.Lang.Object, IParcelableCreator
        {
            public Java.Lang.Object[] NewArray(int size)
            {
                return new Java.Lang.Object[size];
            }

            public Java.Lang.Object CreateFromParcel(Parcel source)
            {
                // Reads mirror WriteToParcel: the first int is cast back to DataType as is, and
                // any non-zero bool int becomes true.
                int type = source.ReadInt();
                string str = source.ReadString();
                int int_ = source.ReadInt();
                int int_bool = source.ReadInt();
                double double_ = source.ReadDouble();

                return new SaveInstanceData
                {
                    Type = (DataType)type,
                    String = str,
                    Int = int_,
                    Bool = Convert.ToBoolean(int_bool),
                    Double = double_,
                };

            }
        }
        #endregion

        #region ==================== コンストラクタ／ディストラクタ ====================
        /// <summary>
        /// コンストラクタ（空データ用）
        /// </summary>
        public SaveInstanceData()
        {
            Initialize();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            String = String.Empty;
            Int = 0;
            Bool = false;
            // Double starts at Distance.DataEmpty even for non-numeric types, and that value is
            // still written to the parcel.
            Double = Distance.DataEmpty;
            Type = (DataType)(-1);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="value"></param>
        public SaveInstanceData(object value)
        {
            try
            {
                Initialize();
                if (value != null)
                {
                    // Checks run from Distance down to bool. A value of any other type, such as a
                    // long or a double, keeps Type EMPTY, so Data returns null. Example: new
                    // SaveInstanceData(3) sets Int to 3 and Type to Int, and Data returns 3.
                    if (value is Distance)
                    {
                        Double = (Distance)value;
                        Type = DataType.Distance;
                    }
                    else if (value is Angle)
                    {
                        Double = (Angle)value;
                        Type = DataType.Angle;
                    }
                    else if (value is Pressure)
                    {
                        Double = (Pressure)value;
                        Type = DataType.Pressure;
                    }
                    else if (value is Temperature)
                    {
                        Double = (Temperature)value;
                        Type = DataType.Temperature;
                    }
                    else if (value is int)
                    {
                        Int = (int)value;
                        Type = DataType.Int;
                    }
                    else if (value is string)
                    {
                        String = (string)value;
                        Type = DataType.String;
                    }
                    else if (value is bool)
                    {
                        Bool = (bool)value;
                        Type = DataType.Bool;
                    }
                }
            }
            catch
            {
                // A failing conversion marks the instance EMPTY, so Data returns null.
                Type = (DataType)(-1);
            }
        }
        #endregion
    }
}
