/*
 * Loads a fixed set of drawable icons when constructed and maps a point type code to one of them.
 * GetIconByPiontType first normalises the code through CoordinateControl.ConvertPointType, then
 * switches on the result. Several point types share an icon, and codes with no match give null.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace ObveDex.Mobile.App
{
    public class ImageIconTool
    {
        public ImageIconTool()
        {
            // Every icon is fetched eagerly here, so each instance holds its own loaded set and
            // lookups only return stored references.
            ImageIconMore = AppResources.GetImage(Resource.Drawable.Icon_More);
            ImageIconCheckOn = AppResources.GetImage(Resource.Drawable.CheckOn);
            ImageIconCheckOff = AppResources.GetImage(Resource.Drawable.CheckOff);
            ImageIconCoordBase = AppResources.GetImage(Resource.Drawable.Icon_CoordBase);
            ImageIconCoordBaseGNSS = AppResources.GetImage(Resource.Drawable.Icon_CoordBaseGNSS);
            ImageIconCoordBM = AppResources.GetImage(Resource.Drawable.Icon_CoordBM);
            ImageIconCoordPrime = AppResources.GetImage(Resource.Drawable.Icon_CoordPrime);
            ImageIconCoordObserve = AppResources.GetImage(Resource.Drawable.Icon_CoordObserve);
            ImageIconCoordSO = AppResources.GetImage(Resource.Drawable.Icon_CoordSO);
            ImageIconCoordCalc = AppResources.GetImage(Resource.Drawable.Icon_CoordCalc);
            ImageIconCoordUndefined = AppResources.GetImage(Resource.Drawable.Icon_CoordUndefined);
        }

        /// <summary>
        /// Icon More
        /// </summary>
        public Drawable ImageIconMore { get; private set; }

        /// <summary>
        /// Icon Check On
        /// </summary>
        public Drawable ImageIconCheckOn { get; private set; }

        /// <summary>
        /// Icon Check Off
        /// </summary>
        public Drawable ImageIconCheckOff { get; private set; }

        /// <summary>
        /// Icon Coodinate Base
        /// </summary>
        public Drawable ImageIconCoordBase { get; private set; }

        /// <summary>
        /// Icon Coodinate BaseGNSS
        /// </summary>
        public Drawable ImageIconCoordBaseGNSS { get; private set; }

        /// <summary>
        /// Icon Coodinate BM
        /// </summary>
        public Drawable ImageIconCoordBM { get; private set; }

        /// <summary>
        /// Icon Coodinate Prim
        /// </summary>
        public Drawable ImageIconCoordPrime { get; private set; }        

        /// <summary>
        /// Icon Coodinate Cal
        /// </summary>
        public Drawable ImageIconCoordCalc { get; private set; }


        /// <summary>
        /// Icon_CoordObserve
        /// </summary>
        public Drawable ImageIconCoordObserve { get; private set; }

        /// <summary>
        /// Icon_CoordSO
        /// </summary>
        public Drawable ImageIconCoordSO { get; private set; }

        /// <summary>
        /// Icon_CoordUndefined
        /// </summary>
        public Drawable ImageIconCoordUndefined { get; private set; }

        public Drawable GetIconByPiontType(int pointType)
        {
            // The raw code is converted first. The cases compare that converted value against the
            // POINT_TYPE enum cast to int.
            var check = CoordinateControl.ConvertPointType(pointType);
            switch (check)
            {
                case (int)CoordinateControl.POINT_TYPE.BASE:
                    return ImageIconCoordBase;
                case (int)CoordinateControl.POINT_TYPE.BASE_RTK:
                    return ImageIconCoordBaseGNSS;
                case (int)CoordinateControl.POINT_TYPE.STATION:
                    // Stations use the same icon as base points.
                    return ImageIconCoordBase;
                case (int)CoordinateControl.POINT_TYPE.BM:
                    return ImageIconCoordBM;
                case (int)CoordinateControl.POINT_TYPE.PRIME:
                // PRIME and PRIME_RTK share one icon.
                case (int)CoordinateControl.POINT_TYPE.PRIME_RTK:
                    return ImageIconCoordPrime;
                case (int)CoordinateControl.POINT_TYPE.OBSERVE:
                    return ImageIconCoordObserve;
                case (int)CoordinateControl.POINT_TYPE.S_O:
                    return ImageIconCoordSO;
                case (int)CoordinateControl.POINT_TYPE.CALC:
                    return ImageIconCoordCalc;
                case (int)CoordinateControl.POINT_TYPE.UNDEFINED:
                    return ImageIconCoordUndefined;
                default:
                    // Callers receive null for any converted code not listed above and must handle
                    // it.
                    return null;
            }
        }
    }
}
