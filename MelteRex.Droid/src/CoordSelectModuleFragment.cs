/*
 * Static helpers that route a selected menu row to a coordinate screen. ShowCoordSelectFragment
 * and ShowCoordInputFragment accept only ViewSurveyCoordinate rows. They pack the row's ID and a
 * type code into a ParcelableData and start the next fragment from the calling fragment. Each
 * returns false without navigating when the row is of another type or the fragment is null. Find
 * works on the receiving side, looking up the list entry whose ID matches the one that was sent.
 */
using System;
using System.Collections.Generic;

using ObveDex.Mobile.App;
using ObveDex.Mobile.Common;

namespace MelteRex.Droid
{
    /// <summary>座標選択メニューのモジュールの処理を行うFragmentクラスです</summary>
    public class CoordSelectModuleFragment
    {
        #region Methods

        /// <summary>座標選択モジュールを呼び出す</summary>
        /// <param name="itemData">メニューで選択したViewObject</param>
        /// <param name="fragment">呼び出し側のフラグメント</param>
        /// <returns>呼び出した場合は true</returns>
        public static bool ShowCoordSelectFragment(ViewObject itemData, BaseDependOnOSFragment fragment)
        {
            ViewSurveyCoordinate data = itemData as ViewSurveyCoordinate;
            if (data != null && fragment != null)
            {
                ParcelableData sendData = new ParcelableData();
                sendData.ID = data.ID;
                // Int carries the selection type as an integer, and CoordID carries the coordinate
                // ID of the row's item, alongside the row ID.
                sendData.Int = (int)data.SearchPointType;
                sendData.CoordID = data.Item.CoordID;
                // True is returned once the row is accepted, even when StartFragment starts
                // nothing for an unlisted type.
                StartFragment(data.SearchPointType, fragment, sendData);
                return true;
            }
            return false;
        }

        /// <summary>遷移用Fragmentクラスのインスタンスを開始する</summary>
        /// <param name="type">座標選択の種類</param>
        /// <param name="fragment">呼び出し側のフラグメント</param>
        /// <param name="sendData">データ送信用のParcelableData</param>
        private static void StartFragment(CoordSelectModule.Type type, BaseDependOnOSFragment fragment, ParcelableData sendData)
        {
            // Every listed selection type opens the same CoordSelectTabFragment; any other type
            // leaves the screen unchanged.
            switch (type)
            {
                case CoordSelectModule.Type.CalcPoint:
                case CoordSelectModule.Type.KnownPoint:
                case CoordSelectModule.Type.TemporaryPoint:
                case CoordSelectModule.Type.ControlPoint:
                case CoordSelectModule.Type.DataFilePoint:
                case CoordSelectModule.Type.CenterLineSurveyPoint:
                case CoordSelectModule.Type.SurveyPoint:
                case CoordSelectModule.Type.SurveyPointHeight:
                case CoordSelectModule.Type.CenterLine_Orientation:
                case CoordSelectModule.Type.Pillar:
                case CoordSelectModule.Type.CenterLine:
                    fragment.StartFragment(typeof(CoordSelectTabFragment), sendData);
                    break;
                default:
                    return;
            }
        }

        /// <summary>入力画面を呼び出す</summary>
        /// <param name="itemData">メニューで選択したViewObject</param>
        /// <param name="fragment">呼び出し側のフラグメント</param>
        /// <param name="nextFragment">遷移先フラグメントクラスのType</param>
        /// <returns>呼び出した場合は true</returns>
        public static bool ShowCoordInputFragment(ViewObject itemData, BaseDependOnOSFragment fragment, Type nextFragment)
        {
            ViewSurveyCoordinate data = itemData as ViewSurveyCoordinate;
            if (data != null && fragment != null)
            {
                ParcelableData sendData = new ParcelableData();
                sendData.ID = data.ID;
                // Here Int holds the row's dimension instead of a selection type, no CoordID is
                // sent, and the caller chooses the target fragment type.
                sendData.Int = (int)data.Dimention;
                fragment.StartFragment(nextFragment, sendData);
                return true;
            }
            return false;
        }

        /// <summary>親ビューが送信した BaseCoordSelectListFragment アプリケーションデータを見つける</summary>
        /// <param name="data">親ビューから送信したデータ</param>
        /// <param name="viewList">リストビューの表示データ</param>
        /// <returns>アプリケーションで見つかったデータ</returns>
        public static BaseViewObject Find(ParcelableData data, List<BaseViewObject> viewList)
        {
            // An ID of -1 returns null without a lookup. Otherwise List.Find returns the first
            // entry with the same ID, or null when none matches.
            if (data != null && viewList != null && data.ID != -1)
            {
                return viewList.Find(input => input.ID == data.ID);
            }
            return null;
        }

        #endregion
    }
}
