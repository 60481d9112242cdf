/*
 * Writes a job's survey and design data from the database to a caller-supplied XmlWriter as XML,
 * choosing namespaces and some attribute sets by schema version. Initialize turns the stored
 * schema number into a SchemaVersion and its namespace URIs, and RadRoadData loads the road record
 * and its coordinate system. Each public Export method then writes one section into whatever
 * element the caller has open, descending into private helpers that query Db types and emit child
 * elements. The class holds no state: every value travels as a parameter, though several helpers
 * sort the lists they receive in place. Data that breaks a checked rule throws XmlSchemaException
 * partway through, with elements still open in the writer.
 */
using System;
using System.Xml;
using System.Diagnostics;
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Calculation;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Text.RegularExpressions;

namespace ObveDex.Mobile.DBManager
{
	/// <summary>
	/// XMLExport用便利メソッドクラス
	/// </summary>
	public class XmlExportHelper
	{
		// * XML出力用
		// 標高系, 平面直角座標系が必ず格納されるテーブル
		public static bool RadRoadData(DBConnection dbConnection, out DbRoad road, out DbCRS crs)
		{
			// Both outputs start as null, so a missing connection returns false with nothing
			// assigned.
			road = null;
			crs = null;

			// DB接続のチェック
			if (dbConnection != null)
			{
				// 道路情報テーブルの情報取得
				road = new DbRoad();
				// The road object is assigned before the read, so when ReadFromDB fails the method
				// returns false even though road already refers to a new, unfilled DbRoad.
				if (road.ReadFromDB(dbConnection, 1))
				{
					// A road without a CRS ID still counts as success and crs stays null.
					// ExportControlPoints and ExportAlignment then write an empty reference name
					// for it.
					if (road.CrsID.HasValue)
					{
						// CRS情報取得
						crs = new DbCRS();
						// The result of the CRS read is not checked, so true comes back with a
						// non-null crs even if that read found no record.
						crs.ReadFromDB(dbConnection, road.CrsID.Value);
						Debug.Assert(road != null);
						Debug.Assert(crs != null);
						return true;
					}
					else
					{
						Debug.Assert(road != null);
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// XmlExportサービスクラスの初期処理.<br/>
		/// JobInfoより、施工履歴XMLファイルを作成するのに必要な情報を取得する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="schemaVersion">スキーマバージョン情報</param>
		/// <param name="nsTSF">TSFormControlの名前空間(取得不能時は空文字)</param>
		/// <param name="nsRGM">RoadGmの名前空間(取得不能時は空文字)</param>
		/// <param name="nsXSI">XMLSchemaの名前空間(取得不能時は空文字)</param>
		/// <param name="schemaLocation">施工履歴XMLファイルのスキーマファイル情報(取得不能時は空文字)</param>
		public static bool Initialize(DBConnection dbConnection,
			out SchemaVersion schemaVersion, out string nsTSF, out string nsRGM, out string nsXSI, out string schemaLocation)
		{
			// 戻り値
			schemaVersion = SchemaVersion.Default;
			// All outputs get defaults up front, so a false return still hands back
			// SchemaVersion.Default and four empty strings.
			nsRGM = nsTSF = nsXSI = schemaLocation = string.Empty;

			if (dbConnection != null)
			{
				JobInfo jobinfo = new JobInfo();
				if (jobinfo.ReadFromDB(dbConnection))
				{
					int verNo = jobinfo.SchemaVersion;
					// Any stored number below the value of Version400 becomes Version200. Anything
					// at or above it is cast straight to the enum without checking that it names a
					// member. For example, an older job whose number is below Version400 gets
					// Version200, and GetURI then picks its fallback namespace set.
					schemaVersion = (verNo >= (int)SchemaVersion.Version400) ? (SchemaVersion)verNo : SchemaVersion.Version200;

					GetURI(schemaVersion, out nsTSF, out nsRGM, out nsXSI, out schemaLocation);
					return true;
				}
			}
			
			return false;
		}

		/// <summary>
		/// XmlExportサービスクラスの初期処理.<br/>
		/// スキーマバージョンより、施工履歴XMLファイルの必要な情報を取得する.
		/// </summary>
		/// <param name="schemaVersion">スキーマバージョン情報</param>
		/// <param name="nsTSF">TSFormControlの名前空間</param>
		/// <param name="nsRGM">RoadGmの名前空間</param>
		/// <param name="nsXSI">XMLSchemaの名前空間</param>
		/// <param name="schemaLocation">施工履歴XMLファイルのスキーマファイル情報</param>
		private static void GetURI(SchemaVersion schemaVersion,
			out string nsTSF, out string nsRGM, out string nsXSI, out string schemaLocation)
		{
			// The XML Schema instance namespace is the same for every version; only the tsf and
			// rgm namespaces and the schemaLocation pair change.
			nsXSI = "http://www.w3.org/2001/XMLSchema-instance";
		
			// Exact matches select the 4.1, 4.0 or MAFF sets. Every other value, including
			// Version200 and any unlisted number cast in Initialize, falls to the last branch.
			if( schemaVersion == SchemaVersion.Version410)
			{
				// 4.1
				nsTSF = "http://www.nilim.go.jp/ts/main/TSFormControl-4.1";
				nsRGM = "http://www.nilim.go.jp/ts/main/RoadGM-1.1";
				// schemaLocation is a namespace URI, a space, then a schema file name: the pair
				// form that the xsi:schemaLocation attribute carries.
				schemaLocation = "http://www.nilim.go.jp/ts/main/TSFormControl-4.1 TSFormControl-4.1.xsd";
				return;
			}
			else if (schemaVersion == SchemaVersion.Version400)
			{
				// 4.0
				nsTSF = "http://www.nilim.go.jp/ts/main/TSFormControl-4.0";
				nsRGM = "http://www.nilim.go.jp/ts/main/RoadGM";
				schemaLocation = "http://www.nilim.go.jp/ts/main/TSFormControl-4.0 TSFormControl-4.0.xsd";
				return;
			}
			else if (schemaVersion == SchemaVersion.VersionMAFF100)
			{
				// 農水
				nsTSF = "http://www.maff.go.jp/j/nousin/sekkei/index.html/TSForm_Control_MAFF-1.0";
				nsRGM = "http://www.maff.go.jp/j/nousin/sekkei/index.html/MAFF_RoadGM-1.1";
				schemaLocation = "http://www.maff.go.jp/j/nousin/sekkei/index.html/TSForm_Control_MAFF-1.0 TSForm_Control_MAFF-1.0.xsd";
				return;
			}
			else
			{
				// 国交 2.0
				nsTSF = "http://www.gis.nilim.go.jp/jouho/TSFormControl";
				nsRGM = "http://www.gis.nilim.go.jp/RoadGM";
				schemaLocation = "http://www.gis.nilim.go.jp/jouho/TSFormControl TSFormControlData_20.xsd";
				return;
			}
		}


		/// <summary>
		/// DBから施工履歴ヘッダー情報（TSFormControl）を抽出し、XmlWriterへ出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <param name="schemaVersion">スキーマバージョン情報</param>
		/// <param name="nsTSF">TSFormControlの名前空間</param>
		/// <param name="nsRGM">RoadGmの名前空間</param>
		/// <param name="nsXSI">XMLSchemaの名前空間</param>
		/// <param name="schemaLocation">施工履歴XMLファイルのスキーマファイル情報</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		/// <remarks>
		/// <para>更新内容</para>
		/// <List type="variable">
		///		<item><term>FileInfo</term></item>
		///		<item><term>StructureType</term></item>
		///	</List>
		/// </remarks>
		public static bool ExportHeader(DBConnection dbConnection, XmlWriter writer,
			SchemaVersion schemaVersion, string nsTSF, string nsRGM, string nsXSI, string schemaLocation)
		{
			// Only the connection and writer are checked. Empty namespace strings from a failed
			// Initialize are written unchanged.
			if (dbConnection != null && writer != null)
			{
				// These attributes land on whatever element the caller has already started, so the
				// root element must be open and must still have no child content. Passing xmlns as
				// the prefix with a null namespace makes the writer emit namespace declarations
				// binding tsf, rgm and xsi.
				writer.WriteAttributeString("xmlns", "tsf", null, nsTSF);			// attribute
				writer.WriteAttributeString("xmlns", "rgm", null, nsRGM);			// attribute
				writer.WriteAttributeString("xmlns", "xsi", null, nsXSI);			// attribute
				// Written in the xsi namespace, so with the declaration above it appears as
				// xsi:schemaLocation.
				writer.WriteAttributeString("schemaLocation", nsXSI, schemaLocation);
				
				// FileInfo and StructureType are written only from 4.0 on; for 2.0 the header is
				// just the namespace attributes. Both sub-results are ignored, so true comes back
				// even if neither child was written.
				if (schemaVersion >= SchemaVersion.Version400)
				{
					ExportFileInfo(dbConnection, writer, nsTSF);
					ExportStructureType(dbConnection, writer, nsTSF);
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// DBから工事情報を抽出し、XmlWriterへ出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		/// <remarks>
		/// <para>更新内容</para>
		/// <List type="variable">
		/// <item><term>FileInfo</term></item>
		/// </List>
		/// </remarks>
		private static bool ExportFileInfo(DBConnection dbConnection, XmlWriter writer, string nsTSF)
		{
			// Writes one FileInfo per design file record. A null list writes nothing and returns
			// false, while an empty list writes nothing and returns true.
			if (dbConnection != null && writer != null)
			{
				List<DbDesignFileInfo> listFileInfo = DbDesignFileInfo.GetDesignFileInfoListFromDB(dbConnection);
				if (listFileInfo != null)
				{
					foreach (DbDesignFileInfo fileinfo in listFileInfo)
					{
						writer.WriteStartElement("FileInfo", nsTSF);
						// createDate is always written; changeDate and note are omitted when
						// absent or empty.
						writer.WriteAttributeString("createDate", XmlWriteHelper.ToLocalTime(fileinfo.CreateDate));
						if (fileinfo.ChangeDate != null)
						{
							writer.WriteAttributeString("changeDate", XmlWriteHelper.ToLocalTime(fileinfo.ChangeDate.Value));
						}
						if (!string.IsNullOrEmpty(fileinfo.Note))
						{
							writer.WriteAttributeString("note", fileinfo.Note);
						}
						writer.WriteEndElement();		// FileInfo
					}

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// DBからWorkFormメインテーブルの情報を抽出し、XmlWriterへ出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		/// <remarks>
		/// <para>更新内容</para>
		/// <List type="variable">
		/// <item><term>StructureType</term></item>
		/// </List>
		/// </remarks>
		private static bool ExportStructureType(DBConnection dbConnection, XmlWriter writer, string nsTSF)
		{
			// Only one structure record is looked up, so at most one StructureType element
			// appears. When none is found, nothing is written and false is returned.
			if (dbConnection != null && writer != null)
			{
				DbStructureInfo structinfo = DbStructureInfo.SearchDB(dbConnection);
				if (structinfo != null)
				{
					writer.WriteStartElement("StructureType", nsTSF);
					// type, jobName and stationType are written unconditionally; only company is
					// dropped when it is empty.
					writer.WriteAttributeString("type", structinfo.StructureType);
					writer.WriteAttributeString("jobName", structinfo.WorkName);
					if (!string.IsNullOrEmpty(structinfo.CompanyName))
					{
						writer.WriteAttributeString("company", structinfo.CompanyName);
					}
					writer.WriteAttributeString("stationType", XmlWriteHelper.GetStationType(structinfo.StationType));
					writer.WriteEndElement();		//StructureType

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// DBから座標系情報を抽出し、XmlWriterへ出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <param name="nsRGM">RoadGMの名前空間</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		/// <remarks>
		/// <para>更新内容</para>
		/// <List type="variable">
		///		<item><term>CRSs</term></item>
		///		<item><term>VerticalDatum</term></item>
		/// </List>
		/// </remarks>
		public static bool ExportCRS(DBConnection dbConnection, XmlWriter writer, string nsRGM)
		{
			// The CRSs wrapper is written whenever connection and writer exist. A null CRS list
			// therefore still yields an empty CRSs element and a true result.
			if (dbConnection != null && writer != null)
			{
				writer.WriteStartElement("CRSs", nsRGM);

				List<DbCRS> listCrs = DbCRS.GetCRSListFromDB(dbConnection);
				if (listCrs != null)
				{
					// The pattern requires a number from 1 to 19 followed by "(X,Y)" at the start:
					// "9(X,Y)" and "19(X,Y)" match, while "0(X,Y)" and "20(X,Y)" do not. It is
					// built once before the loop and reused for every CRS.
					Regex regXYCoord = new Regex("^([1-9]\\(|1[0-9]\\()X,Y\\)", RegexOptions.Compiled);

					foreach (DbCRS crs in listCrs)
					{
						writer.WriteStartElement("CRS", nsRGM);

						writer.WriteAttributeString("CRSName", crs.CrsName);

						// Only these four datum names pass; any other value, including null or a
						// different spelling, throws. By then the CRS start tag and CRSName are
						// already written.
						if (crs.GeodeticDatum != "JGD2000" &&
							crs.GeodeticDatum != "JGD2011" &&
							crs.GeodeticDatum != "WGS84" &&
							crs.GeodeticDatum != "TD")
						{
							throw new XmlSchemaException();
						}
						writer.WriteElementString("GeodeticDatum", nsRGM, crs.GeodeticDatum);

						writer.WriteStartElement("VerticalDatum", nsRGM);
						writer.WriteAttributeString("StdName", crs.VerticalDatumStdName);
						writer.WriteAttributeString("DifferToTP", XmlWriteHelper.ToString(crs.VerticalDatumDiffer));
						writer.WriteEndElement();	// VerticalDatum

						// Matching is anchored only at the start, so text after "(X,Y)" is
						// accepted. A null HorizontalCoordSys makes Regex.Match throw
						// ArgumentNullException rather than XmlSchemaException.
						if (!regXYCoord.Match(crs.HorizontalCoordSys).Success)
						{
							throw new XmlSchemaException();
						}
						writer.WriteElementString("HorizontalCoordinateSystem", nsRGM, crs.HorizontalCoordSys);

						// Only an upper or lower case H is accepted, and it is written with the
						// case it was stored in.
						if (crs.VerticalCoordSys != "H" && crs.VerticalCoordSys != "h")
						{
							throw new XmlSchemaException();
						}
						writer.WriteElementString("VerticalCoordinateSystem", nsRGM, crs.VerticalCoordSys);
						if (!string.IsNullOrEmpty(crs.Remark))
						{
							writer.WriteElementString("Remark", nsRGM, crs.Remark);
						}
						writer.WriteEndElement();	// CRS
					}
				}

				writer.WriteEndElement();			// CRSs
				return true;
			}

			return false;
		}


		// * マスターXML用

		/// <summary>
		/// DBから基準点・制御点情報を抽出し、XmlWriterへ出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		/// <remarks>
		/// <para>更新内容</para>
		/// <List type="variable">
		///		<item><term>ControlPoints</term></item>
		///		<item><term>ControlPoint</term></item>
		///		<item><term>BenchMark</term></item>
		/// </List>
		/// </remarks>
		public static bool ExportControlPoints(DBConnection dbConnection, XmlWriter writer, DbCRS crs, string nsTSF)
		{
			// The ControlPoints wrapper and its refCRS are written only when the control point
			// list loads. Bench marks go inside the same wrapper, so a null control point list
			// suppresses them too, while an empty list still writes the wrapper with its bench
			// marks.
			if (dbConnection != null && writer != null)
			{
				List<DbControlPoint> listCtrl = DbControlPoint.GetControlPointListFromDB(dbConnection);
				if (listCtrl != null)
				{
					writer.WriteStartElement("ControlPoints", nsTSF);
					// With no CRS the attribute is still written, as an empty string.
					string crsName = (crs != null) ? crs.CrsName : string.Empty;
					writer.WriteAttributeString("refCRS", crsName);

					// Control points come before bench marks inside the wrapper. The results of
					// both calls are ignored.
					ExportControlPoint(dbConnection, writer, listCtrl, nsTSF);
					ExportBenchMark(dbConnection, writer, nsTSF);

					writer.WriteEndElement();		// ControlPoints
					return true;
				}
			}

			return false;
		}

		/// <summary>
		///  DBから水準点情報を抽出し、XmlWriterへ出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>常にnull</returns>
		private static List<DbBenchMark> ExportBenchMark(DBConnection dbConnection, XmlWriter writer, string nsTSF)
		{
			// Returns null on every path; its only effect is the BenchMark elements it writes.
			if (dbConnection != null && writer != null)
			{
				List<DbBenchMark> listBench = DbBenchMark.GetBenchMarkListFromDB(dbConnection);
				if (listBench != null)
				{
					// Each class is checked before the element starts, so a bad class throws
					// without a partial BenchMark, although earlier siblings are already written.
					foreach (DbBenchMark bench in listBench)
					{
						// 種別が規定の表記でなければエラー
						if (CheckBenchMarkClassName(bench.ClassName) == false)
						{
							//例外エラー
							throw new XmlSchemaException();
						}
						writer.WriteStartElement("BenchMark", nsTSF);
						// The order is name, then the coordinate attributes from
						// XmlWriteHelper.WriteCoord, then the optional class and note, all as
						// attributes of the same element.
						writer.WriteAttributeString("name", bench.PointCtrl.PointName);
						XmlWriteHelper.WriteCoord(writer, bench.CoordValue);

						// 種別I(class)
						if (!string.IsNullOrEmpty(bench.ClassName))
						{
							writer.WriteAttributeString("class", bench.ClassName);
						}
						// 備考(note)
						if (!string.IsNullOrEmpty(bench.Note))
						{
							writer.WriteAttributeString("note", bench.Note);
						}

						writer.WriteEndElement();		// BenchMark
					}
				}
			}

			return null;
		}

		/// <summary>
		/// An empty or null class is accepted. Otherwise the string must start with 簡易, 一等 to 三等,
		/// or 1級 to 4級, followed by 水準点, and anything may follow. For example 二等水準点 and 4級水準点 pass,
		/// while 四等水準点 and 5級水準点 fail. A new Regex is constructed on every call.
		/// </summary>
		private static bool CheckBenchMarkClassName(string className)
		{
			// NULLの場合は、チェックしない
			if (string.IsNullOrEmpty(className))
			{
				return true;
			}

			Regex regex = new Regex("^(簡易|[一二三]等|[1-4]級)水準点", RegexOptions.Compiled);
			return regex.Match(className).Success;
		}


		/// <summary>
		/// Returns true whenever connection and writer exist, whether or not the list is null.
		/// ExportControlPoints has already checked the list before calling.
		/// </summary>
		private static bool ExportControlPoint(DBConnection dbConnection, XmlWriter writer, List<DbControlPoint> list, string nsTSF)
		{
			if (dbConnection != null && writer != null)
			{
				if (list != null)
				{
					// The class check runs before each start tag, as in ExportBenchMark, so a
					// rejected class throws with only complete ControlPoint siblings written.
					foreach (DbControlPoint ctrl in list)
					{
						// 種別が規定の表記でなければエラー
						if (CheckControlPointClassName(ctrl.ClassName) == false)
						{
							// 例外エラー
							throw new XmlSchemaException();
						}

						writer.WriteStartElement("ControlPoint", nsTSF);
						writer.WriteAttributeString("name", ctrl.PointCtrl.PointName);
						XmlWriteHelper.WriteCoord(writer, ctrl.CoordValue);
						// 種別I(class)
						if (!string.IsNullOrEmpty(ctrl.ClassName))
						{
							writer.WriteAttributeString("class", ctrl.ClassName);
						}
						// 備考(note)
						if (!string.IsNullOrEmpty(ctrl.Note))
						{
							writer.WriteAttributeString("note", ctrl.Note);
						}

						writer.WriteEndElement();		// ControlPoint
					}
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Empty or null passes. Otherwise the class must start with 電子基準, 一等 to 四等 followed by 三角,
		/// or 1級 to 4級 followed by 基準, and then 点. For example 四等三角点 and 2級基準点 pass, while 五等三角点
		/// fails.
		/// </summary>
		private static bool CheckControlPointClassName(string className)
		{
			// NULLの場合は、チェックしない
			if (string.IsNullOrEmpty(className))
			{
				return true;
			}

			Regex regex = new Regex("^(電子基準|[一二三四]等三角|[1-4]級基準)点", RegexOptions.Compiled);
			return regex.Match(className).Success;
		}

		// * DBから道路情報を抽出し、XmlWriterへ出力する.
		/// <summary>
		/// DBから道路情報を抽出し、XmlWriterへ出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>常にfalse</returns>
		/// <remarks>
		/// <para>更新内容</para>
		/// <List type="variable">
		/// <item><term>RoadGm</term></item>
		/// </List>
		/// </remarks>
		public static bool ExportRoadGm(DBConnection dbConnection, XmlWriter writer, DbRoad road, DbCRS crs,
			SchemaVersion schemaVersion, string nsRGM)
		{
			// Requires a road and a non-empty RGM namespace besides connection and writer. Returns
			// false on every path, including after a complete RoadGm element has been written.
			if (dbConnection != null && writer != null && road != null && !string.IsNullOrEmpty(nsRGM))
			{
				writer.WriteStartElement("RoadGm", nsRGM);
				// RouteName is written before the checks below, so a failed check throws with the
				// RoadGm element already open.
				writer.WriteAttributeString("RouteName", road.RouteName);

				// Check: 道路区分(Classification以外は受け入れない)
				if (!CheckDbRoadClassification(road))
				{
					// 例外エラー
					throw new XmlSchemaException();
				}
				writer.WriteAttributeString("Classification", road.Classification);

				// Check: 設計速度
				if (!CheckDbRoadDesignSpeed(road))
				{
					// 例外エラー
					throw new XmlSchemaException();
				}

				// CheckDbRoadDesignSpeed has already rejected a null speed, so the nullable's
				// ToString yields a plain number here, such as "60".
				writer.WriteAttributeString("DesignSpeed", road.DesignSpeed.ToString());

				// 交通量
				if (road.TrafficVolume.HasValue)
				{
					// TrafficVolume is optional and uses the nullable's own ToString rather than
					// an XmlWriteHelper formatter.
					writer.WriteAttributeString("TrafficVolume", road.TrafficVolume.ToString());
				}

				// 平面線形情報
				ExportAlignment(dbConnection, writer, crs, schemaVersion, nsRGM);

				writer.WriteEndElement();		// RoadGm
			}
			return false;
		}


		/// <summary>
		/// A null road passes here, unlike in CheckDbRoadDesignSpeed; ExportRoadGm only calls this
		/// with a non-null road.
		/// </summary>
		private static bool CheckDbRoadClassification(DbRoad road)
		{
			if (road == null)
			{
				return true;
			}

			// The class must begin with 第1種 or 第4種 with 第1級 to 第4級, 第2種 with 第1級 or 第2級, or 第3種
			// with 第1級 to 第5級. For example 第3種第5級 passes and 第2種第3級 fails, and text after the
			// match is allowed. A null Classification makes Match throw ArgumentNullException.
			Regex regex = new Regex("^((第[14]種第[1-4]級)|(第2種第[1-2]級)|(第3種第[1-5]級))", RegexOptions.Compiled);
			return regex.Match(road.Classification).Success;
		}

		private static bool CheckDbRoadDesignSpeed(DbRoad road)
		{
			if (road != null)
			{
				// Only the eight listed speeds pass. A null speed, a null road, or a value such as
				// 70 returns false, which makes ExportRoadGm throw.
				if (road.DesignSpeed.HasValue &&
						(road.DesignSpeed == 20 ||
						 road.DesignSpeed == 30 ||
						 road.DesignSpeed == 40 ||
						 road.DesignSpeed == 50 ||
						 road.DesignSpeed == 60 ||
						 road.DesignSpeed == 80 ||
						 road.DesignSpeed == 100 ||
						 road.DesignSpeed == 120))
				{
					return true;
				}
			}

			return false;
		}


		// * 平面線形情報を抽出し、XmlWriterへ出力する.
		/// <summary>
		/// 平面線形情報を抽出し、XmlWriterへ出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		/// <remarks>
		/// <para>更新内容</para>
		/// <List type="variable">
		/// <item><term>Alignments</term></item>
		/// <item><term>Horizontal</term></item>
		/// </List>
		/// </remarks>
		private static bool ExportAlignment(DBConnection dbConnection, XmlWriter writer, DbCRS crs,
			SchemaVersion schemaVersion, string nsRGM)
		{
			// Writes one Alignment per row inside an Alignments wrapper. A null list writes
			// nothing and returns false; an empty list writes an empty wrapper and returns true.
			if (dbConnection != null && writer != null)
			{
				List<DbAlignment> listAlign = DbAlignment.GetAlignmentListFromDB(dbConnection);
				if (listAlign != null)
				{
					writer.WriteStartElement("Alignments", nsRGM);

					foreach (DbAlignment align in listAlign)
					{
						// Each Alignment holds its attributes, then the Horizontal child, then the
						// Vertical children, in call order. Both sub-results are ignored, so an
						// Alignment may end up with neither child.
						writer.WriteStartElement("Alignment", nsRGM);
						writer.WriteAttributeString("Name", align.Name);
						// The same CRS name goes on every alignment, and it is empty when
						// RadRoadData found no CRS.
						string crsName = (crs != null) ? crs.CrsName : string.Empty;
						writer.WriteAttributeString("RefCRS", crsName);
						if (!string.IsNullOrEmpty(align.Note))
						{
							writer.WriteAttributeString("Note", align.Note);
						}

						// 水平線形情報
						ExportHorizontal(dbConnection, writer, schemaVersion, align.AlignmentID, nsRGM);

						// 縦断線形情報
						ExportVertical(dbConnection, writer, align.AlignmentID, nsRGM);

						writer.WriteEndElement();		// Alignment
					}

					writer.WriteEndElement();		// Alignments
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// 水平平面線形情報を出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		/// <remarks>
		/// <para>更新内容</para>
		/// <List type="variable">
		/// <item><term>Horizontal</term></item>
		/// <item><term>StationEquation</term></item>
		/// <item><term>Interval</term></item>
		/// <item><term>Brake</term></item>
		/// </List>
		/// </remarks>
		private static bool ExportHorizontal(DBConnection dbConnection, XmlWriter writer,
			SchemaVersion schemaVersion, int alignmentID, string nsRGM)
		{
			// Looks up a single horizontal record by alignment ID. If none exists, the caller's
			// Alignment gets no Horizontal element and false is returned.
			if (dbConnection != null && writer != null)
			{
				DbHorizontal hs = DbHorizontal.SearchDB(dbConnection, alignmentID);
				if (hs != null)
				{
					// Children follow the call order below: StationEquation, ElementPnts, PIs,
					// then GmElement siblings, so reordering the calls reorders the XML.
					// ExportElementPnt can throw when fewer than two element points exist.
					writer.WriteStartElement("Horizontal", nsRGM);
					writer.WriteAttributeString("Name", hs.Name);
					writer.WriteAttributeString("StartStationNO", XmlWriteHelper.ToString(hs.StartStationNO));
					writer.WriteAttributeString("StartAddDist", XmlWriteHelper.ToString(hs.StartAddDist));
					writer.WriteAttributeString("CumulativeDist", XmlWriteHelper.ToString(hs.CumulativeDist));
					writer.WriteAttributeString("EndStationNO", XmlWriteHelper.ToString(hs.EndStationNO));
					writer.WriteAttributeString("EndAddDist", XmlWriteHelper.ToString(hs.EndAddDist));
					writer.WriteAttributeString("Length", XmlWriteHelper.ToString(hs.Length));
					// The Method string depends on the schema version as well as on the stored
					// method.
					writer.WriteAttributeString("Method", XmlWriteHelper.GetHorizontalMethod(hs.Method, schemaVersion));
					if (!string.IsNullOrEmpty(hs.Note))
					{
						writer.WriteAttributeString("Note", hs.Note);
					}

					// 線形ステーションとブレーキの出力
					ExportStationEquation(dbConnection, writer, hs, nsRGM);

					// 要素端部のポイントを出力する
					ExportElementPnt(dbConnection, writer, hs.HorizontalID, nsRGM);

					// PIを出力する
					ExportPI(dbConnection, writer, hs.HorizontalID, nsRGM);
					
					// 平面線形要素を出力する
					ExportGmElement(dbConnection, writer, hs, nsRGM);

					writer.WriteEndElement();		// Horizontal
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// 線形ステーションと補間区間とブレーク区分とを出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		/// <remarks>
		/// <para>更新内容</para>
		/// <List type="variable">
		/// <item><term>StationEquation</term></item>
		/// <item><term>Interval</term></item>
		/// <item><term>Brake</term></item>
		/// </List>
		/// </remarks>
		private static bool ExportStationEquation(DBConnection dbConnection, XmlWriter writer,
			DbHorizontal horizontal, string nsRGM)
		{
			// StationEquation and Interval are always written for a known horizontal. Main is
			// required, Sub appears only when set, and Brake elements follow the Interval inside
			// StationEquation.
			if (dbConnection != null && writer != null && horizontal != null)
			{
				writer.WriteStartElement("StationEquation", nsRGM);
				writer.WriteStartElement("Interval", nsRGM);
				writer.WriteAttributeString("Main", XmlWriteHelper.ToString(horizontal.IntervalMain));
				if (horizontal.IntervalSub.HasValue)
				{
					writer.WriteAttributeString("Sub", XmlWriteHelper.ToString(horizontal.IntervalSub));
				}
				writer.WriteEndElement();		// Interval

				ExportBrake(dbConnection, writer, horizontal.HorizontalID, nsRGM);

				writer.WriteEndElement();		// StationEquation

				return true;
			}

			return false;
		}

		/// <summary>
		/// A null or empty break list writes nothing and returns false, which ExportStationEquation
		/// ignores.
		/// </summary>
		private static bool ExportBrake(DBConnection dbConnection, XmlWriter writer, int horizontalID, string nsRGM)
		{
			if (dbConnection != null && writer != null)
			{
				List<DbBrake> listBrake = DbBrake.GetBrakeListFromDB(dbConnection, horizontalID);
				if (listBrake != null && listBrake.Count > 0)
				{
					foreach (DbBrake brake in listBrake)
					{
						writer.WriteStartElement("Brake", nsRGM);
						// The before-side values are optional, while CumulativeDist and both
						// after-side values are always written. The attribute names say "Before"
						// although the record's properties are spelled "Befor".
						if (brake.BeforStationNO.HasValue)
						{
							writer.WriteAttributeString("BeforeStationNO", XmlWriteHelper.ToString(brake.BeforStationNO));
						}
						if (brake.BeforAddDist.HasValue)
						{
							writer.WriteAttributeString("BeforeAddDist", XmlWriteHelper.ToString(brake.BeforAddDist));
						}
						writer.WriteAttributeString("CumulativeDist", XmlWriteHelper.ToString(brake.CumulativeDist));
						writer.WriteAttributeString("AfterStationNO", XmlWriteHelper.ToString(brake.AfterStationNO));
						writer.WriteAttributeString("AfterAddDist", XmlWriteHelper.ToString(brake.AfterAddDist));
						writer.WriteEndElement();		// Brake
					}

					return true;
				}
			}

			return false;
		}



		/// <summary>
		/// PIのポイントを出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		/// <remarks>
		/// <para>更新内容</para>
		/// <List type="variable">
		/// <item><term>PIs</term></item>
		/// <item><term>PI</term></item>
		/// </List>
		/// </remarks>
		private static bool ExportPI(DBConnection dbConnection, XmlWriter writer, int horizontalID, string nsRGM)
		{
			// Unlike ExportElementPnt, an empty or null PI list writes nothing at all, not even a
			// PIs wrapper.
			if (dbConnection != null && writer != null)
			{
				List<DbPI> list = DbPI.GetPIListFromDB(dbConnection, horizontalID);
				if (list != null && list.Count > 0)
				{
					writer.WriteStartElement("PIs", nsRGM);
					foreach (DbPI pi in list)
					{
						writer.WriteStartElement("PI", nsRGM);
						writer.WriteAttributeString("Name", pi.PointCtrl.PointName);
						XmlWriteHelper.WriteCoord(writer, pi.CoordValue, false);
						if (!string.IsNullOrEmpty(pi.Note))
						{
							writer.WriteAttributeString("Note", pi.Note);
						}
						writer.WriteEndElement();		// PI
					}

					writer.WriteEndElement();		// PIs
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// A null list writes nothing and returns false. A list with zero or one entry throws,
		/// because at least two element points are required whenever the list is present.
		/// </summary>
		private static bool ExportElementPnt(DBConnection dbConnection, XmlWriter writer, int horizontalID, string nsRGM)
		{
			if (dbConnection != null && writer != null)
			{
				List<DbElementPnt> list = DbElementPnt.GetElementPntListFromDB(dbConnection, horizontalID);
				if (list != null)
				{
					if (list.Count < 2)
					{
						throw new XmlSchemaException();
					}
					writer.WriteStartElement("ElementPnts", nsRGM);
					foreach (DbElementPnt ep in list)
					{
						writer.WriteStartElement("ElementPnt", nsRGM);
						writer.WriteAttributeString("Name", ep.PointCtrl.PointName);
						XmlWriteHelper.WriteCoord(writer, ep.CoordValue, false);
						if (!string.IsNullOrEmpty(ep.Note))
						{
							writer.WriteAttributeString("Note", ep.Note);
						}
						writer.WriteEndElement();		// ElementPnt
					}

					writer.WriteEndElement();		// ElementPnts
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Writes GmElement siblings directly under Horizontal, with no wrapper, in the order the
		/// database returns them. An empty or null list writes nothing and returns false.
		/// </summary>
		private static bool ExportGmElement(DBConnection dbConnection, XmlWriter writer, DbHorizontal horizontal, string nsRGM)
		{
			List<DbGmElement> listGme = DbGmElement.GetGmElementListFromDB(dbConnection, horizontal.HorizontalID);
			if (listGme != null && listGme.Count > 0)
			{
				foreach (DbGmElement gme in listGme)
				{
					writer.WriteStartElement("GmElement", nsRGM);
					writer.WriteAttributeString("Name", gme.ElementName);

					// Start and end points are resolved by ID to point names; a point that cannot
					// be found just drops its attribute.
					DbElementPnt epstart = DbElementPnt.SearchDB(dbConnection, gme.StartPntID);
					if (epstart != null)
					{
						writer.WriteAttributeString("StartElementPnt", epstart.PointCtrl.PointName);
					}
					DbElementPnt epend = DbElementPnt.SearchDB(dbConnection, gme.EndPntID);
					if (epend != null)
					{
						writer.WriteAttributeString("EndElementPnt", epend.PointCtrl.PointName);
					}
					// RefPI appears only when the element references a PI, and it takes that PI's
					// point name.
					if (gme.PI_ID != null)
					{
						DbPI pi = DbPI.SearchDB(dbConnection, gme.PI_ID.Value);
						writer.WriteAttributeString("RefPI", pi.PointCtrl.PointName);
					}
					
					// The shape child comes after all GmElement attributes, since an element's
					// attributes must be written before its child content.
					ExportGmElementItem(writer, gme, nsRGM);

					writer.WriteEndElement();		// GmElement
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// 曲線要素のいずれかの要素を出力する
		/// </summary>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <param name="gmElement">平面線形要素</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		private static bool ExportGmElementItem(XmlWriter writer, DbGmElement gmElement, string nsRGM)
		{
			// Writes exactly one Line, Curve or Clothoid child chosen by LineType. Any other line
			// type writes nothing but still returns true.
			if (writer != null && gmElement != null)
			{
				switch (gmElement.LineType)
				{
					case LineElementType.StraightLine:		// 直線要素
						{
							writer.WriteStartElement("Line", nsRGM);
							if (!string.IsNullOrEmpty(gmElement.LineName))
							{
								writer.WriteAttributeString("Name", gmElement.LineName);
							}
							// Length needs both the export flag and a value; if either is missing
							// it is omitted. The same rule applies to all three shapes.
							if (gmElement.LengthExport)
							{
								if (gmElement.Length.HasValue)
								{
									writer.WriteAttributeString("Length", XmlWriteHelper.ToString(gmElement.Length));
								}
							}


							writer.WriteEndElement();		// Line
							break;
						}
					case LineElementType.CurveLine:			// 円曲線要素
						{
							writer.WriteStartElement("Curve", nsRGM);
							if (!string.IsNullOrEmpty(gmElement.LineName))
							{
								writer.WriteAttributeString("Name", gmElement.LineName);
							}
							// Debug.Assert only checks in debug builds; in any build,
							// Direction.Value throws InvalidOperationException when no direction
							// is stored.
							Debug.Assert(gmElement.Direction.HasValue);
							writer.WriteAttributeString("Direction", XmlWriteHelper.GetDirectionType(gmElement.Direction.Value));
							writer.WriteAttributeString("Radius", XmlWriteHelper.ToString(gmElement.R1));
							if (gmElement.LengthExport)
							{
								if (gmElement.Length.HasValue)
								{
									writer.WriteAttributeString("Length", XmlWriteHelper.ToString(gmElement.Length));
								}
							}
							writer.WriteEndElement();		// Curve
							break;
						}
					case LineElementType.ClothoidCurveLine:	// クロソイド曲線
						{
							writer.WriteStartElement("Clothoid", nsRGM);
							if (!string.IsNullOrEmpty(gmElement.LineName))
							{
								writer.WriteAttributeString("Name", gmElement.LineName);
							}
							Debug.Assert(gmElement.Direction.HasValue);
							writer.WriteAttributeString("Direction", XmlWriteHelper.GetDirectionType(gmElement.Direction.Value));
							writer.WriteAttributeString("StartRadius", XmlWriteHelper.ToString(gmElement.R1));
							writer.WriteAttributeString("EndRadius", XmlWriteHelper.ToString(gmElement.R2));
							Debug.Assert(gmElement.A.HasValue);
							writer.WriteAttributeString("A", XmlWriteHelper.ToString((Distance)gmElement.A.Value));
							if (gmElement.LengthExport)
							{
								if (gmElement.Length.HasValue)
								{
									writer.WriteAttributeString("Length", XmlWriteHelper.ToString(gmElement.Length));
								}
							}
							writer.WriteEndElement();		// Clothoid
							break;
						}
				}

				return true;
			}

			return false;
		}


		// * 中間点情報を抽出し、XmlWriterへ出力する.
		private static bool ExportIntermediatePnt(DBConnection dbConnection, XmlWriter writer, DbHorizontal horizontal, string nsRGM)
		{
			// Writes IntermediatePnt elements for one horizontal record inside an IntermediatePnts
			// wrapper; an empty or null list writes nothing. CumulativeDist and
			// TangentDirectionAngle are omitted when unset.
			if (dbConnection != null && writer != null && horizontal != null)
			{
				List<DbIntermediatePnt> list = DbIntermediatePnt.GetIntermediatePntListFromDB(dbConnection, horizontal.HorizontalID);
				if (list != null && list.Count > 0)
				{
					writer.WriteStartElement("IntermediatePnts", nsRGM);

					foreach (DbIntermediatePnt interm in list)
					{
						writer.WriteStartElement("IntermediatePnt", nsRGM);
						writer.WriteAttributeString("Name", interm.PointCtrl.PointName);
						XmlWriteHelper.WriteCoord(writer, interm.CoordValue);
						if (!string.IsNullOrEmpty(interm.Note))
						{
							writer.WriteAttributeString("Note", interm.Note);
						}
						if (interm.CumulativeDist.HasValue)
						{
							writer.WriteAttributeString("CumulativeDist", XmlWriteHelper.ToString(interm.CumulativeDist));
						}
						if (interm.TangentAngle.HasValue)
						{
							writer.WriteAttributeString("TangentDirectionAngle", XmlWriteHelper.ToString(interm.TangentAngle));
						}
						writer.WriteEndElement();		// IntermediatePnt
					}

					writer.WriteEndElement();		// IntermediatePnts
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// DBから縦断線形情報を抽出し、XmlWriterへ出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		/// <remarks>
		/// <para>更新内容</para>
		/// <List type="variable">
		/// <item><term>Vertical</term></item>
		/// <item><term>PVIPnt</term></item>
		/// </List>
		/// </remarks>
		private static bool ExportVertical(DBConnection dbConnection, XmlWriter writer,
			int alignmentID, string nsRGM)
		{
			// The horizontal record and the break list are both fetched with the alignment ID
			// before the null checks. They are shared by every vertical below for station
			// numbering.
			DbHorizontal horizontal = DbHorizontal.SearchDB(dbConnection, alignmentID);
			List<DbBrake> brakeList = DbBrake.GetBrakeListFromDB(dbConnection, alignmentID);

			if (dbConnection != null && writer != null && horizontal != null)
			{
				// 縦断情報
				List<DbVertical> list = DbVertical.GetVerticalListFromDB(dbConnection, alignmentID);
				if (list != null && list.Count > 0)
				{
					foreach (DbVertical vertical in list)
					{
						// PVI情報を取得する
						List<DbPVIPnt> pviList = DbPVIPnt.GetPVIPntListFromDB(dbConnection, vertical.VerticalID);
						// Each vertical needs at least two PVI points. A null or shorter list
						// throws before the Vertical element starts.
						if (pviList == null || pviList.Count < 2)
						{
							// エラー：縦断線形情報は2個以上
							throw new XmlSchemaException();
						}

						writer.WriteStartElement("Vertical", nsRGM);
						writer.WriteAttributeString("Name", vertical.Name);
						writer.WriteAttributeString("RefHorizontalName", horizontal.Name);

						// 累加距離を丸める
						Distance startCumuldist = XmlWriteHelper.Round(vertical.CumulativeDist);

						// 開始測点番号を取る
						NumberPoint np = new NumberPoint(horizontal, brakeList);
						// NumberPoint converts a cumulative distance into a station number plus an
						// added distance from the horizontal record and the break list. One
						// instance serves both the start and the end calculation.
						np.CalcStationNo(startCumuldist);
						writer.WriteAttributeString("StartStationNO", XmlWriteHelper.ToString(np.StationNO));
						writer.WriteAttributeString("StartAddDist", XmlWriteHelper.ToString(np.AddDist));

						// The same rounded start distance feeds both the station calculation and
						// this attribute, so the two always agree.
						writer.WriteAttributeString("CumulativeDist", XmlWriteHelper.ToString(startCumuldist));

						// 累加距離を丸める
						np.CalcStationNo(XmlWriteHelper.Round(pviList[(pviList.Count - 1)].CumulativeDist));
						// The end station comes from the last PVI point's rounded distance, not
						// from the vertical record. For PVIs at 0, 120.0 and 245.3, it is computed
						// from 245.3. Here StationNO uses its own ToString, while the start goes
						// through XmlWriteHelper.ToString.
						writer.WriteAttributeString("EndStationNO", np.StationNO.ToString());
						writer.WriteAttributeString("EndAddDist", XmlWriteHelper.ToString(np.AddDist));

						if (vertical.Length.HasValue)
						{
							writer.WriteAttributeString("Length", XmlWriteHelper.ToString(vertical.Length));
						}

						if (!string.IsNullOrEmpty(vertical.Note))
						{
							writer.WriteAttributeString("Note", vertical.Note);
						}

						// The PVI list already loaded for the count check is passed down, so it is
						// not read again.
						ExportPVI(dbConnection, writer, pviList, horizontal, brakeList, nsRGM);

						writer.WriteEndElement();
					}

					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// Validates and writes each PVI in list order; only intermediate points are checked.
		/// </summary>
		private static bool ExportPVI(DBConnection dbConnection, XmlWriter writer, List<DbPVIPnt> pviList,
			DbHorizontal horizontal, List<DbBrake> brakeList, string nsRGM)
		{
			if (dbConnection != null && writer != null && horizontal != null)
			{
				if (pviList != null && pviList.Count > 0)
				{
					foreach (DbPVIPnt pvi in pviList)
					{
						if (pvi.PVItype == VerticalPviType.IntermediatePoint)
						{
							// An intermediate PVI passes when VCL is exported and present, or when
							// VCR is present. For example, VCLExport true with no VCL and no VCR
							// throws, while VCLExport false with a VCR passes.
							if (!(pvi.VCLExport && pvi.VCL.HasValue))
							{
								if (!pvi.VCR.HasValue)
								{
									// エラー：PVI中間点はVCLかVCRが必要
									throw new XmlSchemaException();
								}
							}
						}

						writer.WriteStartElement("PVI", nsRGM);
						// Each PVI element holds its type attribute and a single PVIPnt child.
						writer.WriteAttributeString("PVIType", XmlWriteHelper.GetVerticalPviType(pvi.PVItype));

						ExportPVIPnt(dbConnection, writer, pvi, horizontal, brakeList, nsRGM);

						writer.WriteEndElement();
					}

					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// A fresh NumberPoint is built for every point, so each PVI's station is computed on its
		/// own from its rounded cumulative distance.
		/// </summary>
		private static bool ExportPVIPnt(DBConnection dbConnection, XmlWriter writer, DbPVIPnt pvi,
			DbHorizontal horizontal, List<DbBrake> brakeList, string nsRGM)
		{
			if (dbConnection != null && writer != null && pvi != null && horizontal != null)
			{
				// 累加距離を丸める
				Distance cmlDist = XmlWriteHelper.Round(pvi.CumulativeDist);

				NumberPoint np = new NumberPoint(horizontal, brakeList);
				np.CalcStationNo(cmlDist);

				writer.WriteStartElement("PVIPnt", nsRGM);
				writer.WriteAttributeString("StationNO", XmlWriteHelper.ToString(np.StationNO));
				writer.WriteAttributeString("AddDist", XmlWriteHelper.ToString(np.AddDist));
				writer.WriteAttributeString("CumulativeDist", XmlWriteHelper.ToString(cmlDist));
				writer.WriteAttributeString("E", XmlWriteHelper.ToString(pvi.PH));

				// VCL follows the same export-flag rule used in ExportPVI's check. VCR is written
				// whenever it has a value, so a point may carry both.
				if (pvi.VCLExport)
				{
					if (pvi.VCL.HasValue)
					{
						writer.WriteAttributeString("VCL", XmlWriteHelper.ToString(pvi.VCL));
					}
				}

				if (pvi.VCR.HasValue)
				{
					writer.WriteAttributeString("VCR", XmlWriteHelper.ToString(pvi.VCR));
				}

				writer.WriteEndElement();		// PVIPnt

				return true;
			}

			return false;
		}

		/// <summary>
		/// 器械設置情報を抽出し、XmlWriterへ出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		/// <remarks>
		/// <para>更新内容</para>
		/// <List type="variable">
		/// <item><term>SurveySets</term></item>
		/// </List>
		/// </remarks>
		public static bool ExportSurveySets(DBConnection dbConnection, XmlWriter writer, List<DbStation> stList, string nsTSF)
		{
			// The sort is applied in place to the caller's list, so ExportMsrPnts' station list
			// ends up ordered by ascending station ID.
			if (dbConnection != null && writer != null && stList != null)
			{
				// ステーションID順に並び替え
				stList.Sort(CompareStationID);

				foreach (DbStation st in stList)
				{
					writer.WriteStartElement("SurveySets", nsTSF);
					// The name is "Stn" plus the station ID. FindStation gives the same form to a
					// measure point's surveySets attribute, which links the two elements.
					writer.WriteAttributeString("name", "Stn" + st.StationID.ToString());

					// equipmentType, setupType, timeStamp and desc are each optional and skipped
					// when unset.
					if (st.EquipmentType != null)
					{
						writer.WriteAttributeString("equipmentType", XmlWriteHelper.GetEquipmentType(st.EquipmentType));
					}

					if (st.SetupWay != null)
					{
						writer.WriteAttributeString("setupType", XmlWriteHelper.GetSetupWay(st.SetupWay));
					}

					if (st.SetupDate != null)
					{
						writer.WriteAttributeString("timeStamp", XmlWriteHelper.ToLocalTime(st.SetupDate.Value));
					}

					if (!string.IsNullOrEmpty(st.Note))
					{
						writer.WriteAttributeString("desc", st.Note);
					}


					// 内包ノードをセットする
					ExportSurveyPosition(dbConnection, writer, st, nsTSF);

					// SurveyRefPnt children follow the SurveyPosition written just above, inside
					// the same SurveySets.
					ExportSurveyRefPnt(dbConnection, writer, st.StationID, nsTSF);

					writer.WriteEndElement();		// SurveySets
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// ステーションリストをステーションID順に並べ替える
		/// </summary>
		/// <param name="lhs">比較対象左辺</param>
		/// <param name="rhs">比較対象右辺</param>
		/// <returns>比較対象とのステーションの差</returns>
		private static int CompareStationID(DbStation lhs, DbStation rhs)
		{
			// ステーションIDの比較値を返す
			return lhs.StationID - rhs.StationID;
		}

		/// <summary>
		/// 器械設置点に関する情報を抽出し、出力する
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <param name="st">ステーション情報</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		private static bool ExportSurveyPosition(DBConnection dbConnection, XmlWriter writer, DbStation st, string nsTSF)
		{
			// A SurveyPosition is always written for a non-null station, even when no name, height
			// or coordinate is available.
			if (dbConnection != null && writer != null && st != null)
			{
				writer.WriteStartElement("SurveyPosition", nsTSF);

				// 基本設置点
				string pntName = FindStationName(dbConnection, st);
				if (!string.IsNullOrEmpty(pntName))
				{
					writer.WriteAttributeString("pntName", pntName);
				}

				// 器械高
				if (FindStationHeight(dbConnection, st))
				{
					// setHeight is written only when FindStationHeight loads the station's
					// reference points and finds no bench-mark entry among them.
					writer.WriteAttributeString("setHeight", XmlWriteHelper.ToString(st.Hi));
				}

				// 座標値
				Distance height = st.Zi + st.Hi;
				// The text is written only when Ni, Ei and Zi all have values. Its third value is
				// Zi plus Hi, computed above, so Zi 12.0 and Hi 1.5 give 13.5.
				if (st.Ni.HasValue && st.Ei.HasValue && st.Zi.HasValue)
				{
					Coordinate coord = new Coordinate(st.Ni.Value, st.Ei.Value, height);
					writer.WriteString(XmlWriteHelper.ToString(coord));
				}


				writer.WriteEndElement();		// SurveyPosition

				return true;
			}

			return false;
		}

		/// <summary>
		/// A resection setup never gets a name. Otherwise the coordinate record's point name is
		/// preferred. StnPointID is tried only when CoordID is null, so a set CoordID whose record
		/// is missing yields an empty string.
		/// </summary>
		private static string FindStationName(DBConnection dbConnection, DbStation dbStation)
		{
			if (dbStation.CoordID != null && dbStation.SetupWay != SetupWay.Resection)
			{
				DbCoordinate dbCoord = DbCoordinate.SearchDB(dbConnection, dbStation.CoordID.Value);
				if (dbCoord != null)
				{
					return dbCoord.PointCtrl.PointName; // 名前を返す
				}
			}
			else if (dbStation.SetupWay != SetupWay.Resection && dbStation.StnPointID != null)
			{ 
				DbPointNameControl dbPntCtrl = DbPointNameControl.SearchDB(dbConnection, dbStation.StnPointID.Value);
				if (dbPntCtrl != null)
				{
					return dbPntCtrl.PointName; // 名前を返す
				}
			}

			// なかったら空文字を返す
			return string.Empty;
		}

		/// <summary>
		/// Returns true only when the station's reference point list loads and contains no Ref_BM
		/// entry. A null list or null arguments give false, so setHeight is omitted then too.
		/// </summary>
		private static bool FindStationHeight(DBConnection dbConnection, DbStation st)
		{
			// StationRefPntにBenchMarkがある場合は器械高を出力しない
			if (dbConnection != null && st != null)
			{
				List<DbStationRefPnt> refpnts = DbStationRefPnt.SearchDbByStationID(dbConnection, st.StationID);
				if (refpnts != null)
				{
					return refpnts.Find(delegate(DbStationRefPnt refpnt) { return (refpnt.RefType == RefType.Ref_BM); }) == null;
				}
			}

			return false;
		}

		//-------------------以下参照点--------------------------



		/// <summary>
		/// 器械設置参照点に関する情報を抽出し、出力する
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <param name="stationID">ステーションID</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		private static bool ExportSurveyRefPnt(DBConnection dbConnection, XmlWriter writer, int stationID, string nsTSF)
		{
			// Writes one SurveyRefPnt per reference point of the station, each with its refType.
			// An empty or null list returns false.
			if (dbConnection != null && writer != null)
			{
				List<DbStationRefPnt> refpntList = DbStationRefPnt.SearchDbByStationID(dbConnection, stationID);
				if (refpntList != null && refpntList.Count > 0)
				{
					foreach (DbStationRefPnt refpnt in refpntList)
					{
						writer.WriteStartElement("SurveyRefPnt", nsTSF);
						writer.WriteAttributeString("refType", XmlWriteHelper.GetRefType(refpnt.RefType));
						
						string pointName = string.Empty;
						Distance ht = Distance.DataEmpty;
						// pntName and targetHeight are written only together, when
						// GetStationRefPntInfo resolves a point name; otherwise the element
						// carries refType alone.
						if (GetStationRefPntInfo(dbConnection, refpnt, ref pointName, ref ht))
						{
							writer.WriteAttributeString("pntName", pointName);
							writer.WriteAttributeString("targetHeight", XmlWriteHelper.ToString(ht));
						}

						writer.WriteEndElement();		// SurveyRefPnt
					}

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The BSRawID record is tried first and the TSRawID record second. The first whose point
		/// name resolves fills both ref outputs and returns true; if neither resolves, the outputs
		/// keep the caller's values.
		/// </summary>
		private static bool GetStationRefPntInfo(DBConnection dbConnection, DbStationRefPnt refPnt, ref string pointName, ref Distance ht)
		{
			if (dbConnection != null && refPnt != null)
			{
				if (refPnt.BSRawID != null)
				{
					DbBSRawData bsRaw = DbBSRawData.SearchDB(dbConnection, refPnt.BSRawID.Value);
					if (bsRaw != null)
					{
						DbPointNameControl ptNameCtrl = DbPointNameControl.SearchDB(dbConnection, bsRaw.PointID);
						if (ptNameCtrl != null)
						{
							pointName = ptNameCtrl.PointName;
							ht = bsRaw.Ht;

							return true;
						}
					}
				}

				if (refPnt.TSRawID != null)
				{
					DbTSRawData ts = DbTSRawData.SearchDB(dbConnection, refPnt.TSRawID.Value);
					if (ts != null)
					{
						DbPointNameControl ptNameCtrl = DbPointNameControl.SearchDB(dbConnection, ts.PointID);
						if (ptNameCtrl != null)
						{
							pointName = ptNameCtrl.PointName;
							ht = ts.Ht;

							return true;
						}
					}
				}
			}

			return false;
		}






		/// <summary>
		/// DBからXセクション情報を抽出し、XmlWriterへ出力する.<br/>
		/// 主に、XML出力
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		/// <remarks>
		/// <para>更新内容</para>
		/// <List type="variable">
		/// <item><term>XSections</term></item>
		/// <item><term>XSection</term></item>
		/// <item><term>BuildForm</term></item>
		/// </List>
		/// </remarks>
		public static bool ExportXSections(DBConnection dbConnection, XmlWriter writer, SchemaVersion schemaVersion, string nsTSF)
		{
			// A set is written only when it has a VerticalID and both its alignment and vertical
			// records resolve; other sets are skipped without output. Once the list is non-empty,
			// true is returned even if every set was skipped.
			if (dbConnection != null && writer != null)
			{
				List<DbXSections> list = DbXSections.GetXSectionsListFromDB(dbConnection);
				if (list != null && list.Count > 0)
				{
					foreach (DbXSections xSectionSet in list)
					{
						DbAlignment ag = DbAlignment.SearchDB(dbConnection, xSectionSet.AlignmentID);
						if (xSectionSet.VerticalID != null)
						{
							DbVertical vertical = DbVertical.SearchDB(dbConnection, xSectionSet.VerticalID.Value);
							if (ag != null && vertical != null)
							{
								writer.WriteStartElement("XSections", nsTSF);
								writer.WriteAttributeString("refAlign", ag.Name);
								writer.WriteAttributeString("refVertical", vertical.Name);
								if (schemaVersion >= SchemaVersion.Version400)
								{
									// alignmentはfalseの場合のみ出力する
									if ((xSectionSet.AlignmentValid ?? true) == false)
									{
										// A null AlignmentValid counts as true, so the attribute
										// appears only for an explicit false.
										writer.WriteAttributeString("alignment", "false");
									}
									// projectPhase is written only when it has at least one
									// character.
									if (xSectionSet.ProjectPhase.Length > 0)
									{
										writer.WriteAttributeString("projectPhase", xSectionSet.ProjectPhase);
									}
								}

								// The filtered list holds only sections with the ATTACH bit. It is
								// shared by the XSection output and by the 4.0 target output, so
								// both see the same sections.
								List<DbXSection> listXSection = GetXSectionList(dbConnection, xSectionSet); // 属性のフィルタしたリストを取得する

								// *  施工情報を取得・出力していく
								//       1. Xセクションを出力する
								// 
								ExportXSection(dbConnection, writer, xSectionSet, listXSection, schemaVersion, nsTSF);

								// *  施工情報を取得・出力していく
								//       2. 出来形管理ターゲットを出力する
								//       3. 出来形管理ポイントを出力する
								if (schemaVersion >= SchemaVersion.Version400)
								{
									// From 4.0 on, form-control targets for the whole set come
									// after all XSection elements. Passing a null build form makes
									// ExportFormCtrlTarget gather targets by XSectionsID. In 2.0,
									// targets are nested inside each BuildForm instead.
									ExportFormCtrlTarget(dbConnection, writer, null, xSectionSet.XSectionsID, listXSection, schemaVersion, nsTSF);
								}

								writer.WriteEndElement();		// XSections
							}
						}
					}

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Keeps only sections with the ATTACH bit, in database order. Returns null when the
		/// database returns null or no rows, but an empty list when rows exist and none is
		/// attached.
		/// </summary>
		private static List<DbXSection> GetXSectionList(DBConnection dbConnection, DbXSections xsectionSet)
		{
			List<DbXSection> lstXSec = null;
			List<DbXSection> lstXSecAll = DbXSection.GetXSectionListFromDB(dbConnection, xsectionSet.XSectionsID);
			if (lstXSecAll != null && lstXSecAll.Count > 0)
			{
				lstXSec = new List<DbXSection>(lstXSecAll.Count);
				foreach (DbXSection lstXSecElement in lstXSecAll)
				{
					// アタッチビットを確認
					if ((lstXSecElement.Attributes & (int)XsectAttr.ATTACH) == ((int)XsectAttr.ATTACH))
					{
						lstXSec.Add(lstXSecElement);
					}
				}

				lstXSec.TrimExcess();	// 不要部分の切り落とし
			}
			
			return lstXSec;
		}

		/// <summary>
		/// The index i counts positions in the filtered list, so which section counts as first
		/// depends on the ATTACH filter. Sections whose build form list is null are skipped.
		/// </summary>
		private static bool ExportXSection(DBConnection dbConnection, XmlWriter writer, DbXSections xSections, List<DbXSection> listXSection, SchemaVersion schemaVersion, string nsTSF)
		{
			if (dbConnection != null && writer != null && xSections != null && listXSection != null)
			{
				for (int i = 0; i < listXSection.Count; i++)
				{
					DbXSection xSection = listXSection[i];

					List<DbBuildForm> buildFormList = DbBuildForm.GetBuildFormListFromDB(dbConnection, xSection.XSectionID);
					if (buildFormList != null)
					{
						// フィルタを適用して、出力内容を決定する
						if (CheckWXSect(schemaVersion, i, xSection) == false)
						{
							// When CheckWXSect is false, one XSection is written. When it is true,
							// the section yields two consecutive XSection elements at the same
							// cumulative distance: the first from ExportXSectionB, the second from
							// ExportXSectionC.
							ExportXSectionA(dbConnection, writer, xSection, buildFormList, schemaVersion, nsTSF);// 【A】XSectionを出力する（メソッド内で内包構造を出力）
						}
						else
						{
							ExportXSectionB(dbConnection, writer, xSection, buildFormList, schemaVersion, nsTSF);// 通常のxsection情報を出力する　
							ExportXSectionC(dbConnection, writer, xSection, buildFormList, schemaVersion, nsTSF);// configXSectionを出力する
						}
					}
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Decides whether a section is split into two XSection elements. At index 0 this requires
		/// XSectChg2 equal to 2; at any later index it requires XSectChg, and both version branches
		/// reach the same result. XSectChg2 equal to 1 overrides and forces false. For example,
		/// index 0 with XSectChg true and XSectChg2 null gives false, while index 3 with XSectChg
		/// true and XSectChg2 0 gives true.
		/// </summary>
		private static bool CheckWXSect(SchemaVersion schemaVersion, int i, DbXSection xsect)
		{
			bool bCheck = false;
			if (schemaVersion == SchemaVersion.Version200)
			{
				if (i != 0 && xsect.XSectChg == true)
				{
					bCheck = true;
				}
				else if (i == 0 && xsect.XSectChg2 == 2)
				{
					bCheck = true;
				}
			}
			else
			{
				if (i == 0)
				{
					bCheck = (xsect.XSectChg2 == 2);
				}
				else
				{
					bCheck = xsect.XSectChg;
				}
			}

			// 独自属性より、もし施工情報の出力が無しの場合は、処理しない
			if(xsect.XSectChg2 != null && xsect.XSectChg2 ==1)
			{
				bCheck = false;
			}

			return bCheck;
		}

		/// <summary>
		/// Xセクションの要素を出力する.
		/// 
		/// ビルドフォームはチェックするため、呼び出し元で事前に確認して呼び出すこと
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>正常終了true、エラーfalse</returns>
		private static bool ExportXSectionA(DBConnection dbConnection, XmlWriter writer, DbXSection xSection, List<DbBuildForm> buildFormList, SchemaVersion schemaVersion, string nsTSF)
		{
			// Writes the single-element form: the xSectChg flag when set, every build form of the
			// section, and from 4.0 on the existing build forms. ExportBuildForm sorts
			// buildFormList in place, so the list loaded in ExportXSection is reordered.
			if (dbConnection != null && writer != null && xSection != null && buildFormList != null)
			{
				writer.WriteStartElement("XSection", nsTSF);

				//独自属性
				//name属性
				if (schemaVersion >= SchemaVersion.Version400 && !string.IsNullOrEmpty(xSection.XSectionName))
				{
					writer.WriteAttributeString("name", xSection.XSectionName);
				}

				//cumulativeDist属性
				writer.WriteAttributeString("cumulativeDist", XmlWriteHelper.ToString(xSection.CumulativeDist));
				
				//xSectChg属性
				if (xSection.XSectChg)
				{
					writer.WriteAttributeString("xSectChg", "true");
				}

				//controlSect属性
				if (xSection.ControlSect)
				{
					writer.WriteAttributeString("controlSect", "true");
				}


				if (schemaVersion >= SchemaVersion.Version400)
				{

					//directionAngle属性
					if (xSection.DirectionAngle != null)
					{
						writer.WriteAttributeString("directionAngle", XmlWriteHelper.ToString(xSection.DirectionAngle.Value, 1e-05));
					}

					//targetPntID属性
					DbXSectionRefPnt xsectionrefpnt = SearchXSEctionRefPnt(dbConnection, xSection.TargetPntID);
					if (xsectionrefpnt != null)
					{
						writer.WriteAttributeString("targetPntID", xsectionrefpnt.PointCtrl.PointName); 
					}
				}

				//  ビルドフォームの出力
				ExportBuildForm(dbConnection, writer, buildFormList, schemaVersion, nsTSF);

				// ExistingBuildForm children come after all BuildForm children.
				if (schemaVersion >= SchemaVersion.Version400)
				{
					// ExistingBuildFormの出力
					ExportExistingBuildForm(dbConnection, writer, xSection.XSectionID, nsTSF);
				}


				writer.WriteEndElement();

				return true;
			}
			return false;
		}

		/// <summary>
		/// DbXSectionRefPntの検索
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="targetPntID">ターゲットポイントのID</param>
		/// <returns>見つかったDbXSectionRefPnt、無ければnull</returns>
		private static DbXSectionRefPnt SearchXSEctionRefPnt(DBConnection dbConnection, int? targetPntID)
		{
			// A null target ID returns null without a query, so the targetPntID attribute is
			// omitted.
			if(dbConnection != null && targetPntID != null)
			{
				return (DbXSectionRefPnt.SearchDB(dbConnection, targetPntID.Value));
			}
			return null;
		}

		/// <summary>
		/// Xセクションの要素を出力する.
		/// 
		/// ビルドフォームはチェックするため、呼び出し元で事前に確認して呼び出すこと
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>正常終了：true, エラー：false</returns>
		private static bool ExportXSectionB(DBConnection dbConnection, XmlWriter writer, DbXSection xSection, List<DbBuildForm> buildFormList, SchemaVersion schemaVersion, string nsTSF)
		{
			// First of the split pair. It never writes xSectChg, outputs only build forms without
			// the COMPOSED_POINT_EXIST bit, and writes no ExistingBuildForm children.
			if (dbConnection != null && writer != null && xSection != null && buildFormList != null)
			{
				writer.WriteStartElement("XSection", nsTSF);

				//独自属性
				if (schemaVersion >= SchemaVersion.Version400 && !string.IsNullOrEmpty(xSection.XSectionName))
				{
					writer.WriteAttributeString("name", xSection.XSectionName);
				}

				//独自属性
				writer.WriteAttributeString("cumulativeDist", XmlWriteHelper.ToString(xSection.CumulativeDist));

				if (xSection.ControlSect)
				{
					writer.WriteAttributeString("controlSect", "true");
				}

				if (schemaVersion >= SchemaVersion.Version400)
				{
					//directionAngle属性
					if (xSection.DirectionAngle != null)
					{
						writer.WriteAttributeString("directionAngle", XmlWriteHelper.ToString(xSection.DirectionAngle.Value, 1e-05));
					}

					//targetPntID属性
					DbXSectionRefPnt xsectionrefpnt = SearchXSEctionRefPnt(dbConnection, xSection.TargetPntID);
					if (xsectionrefpnt != null)
					{
						writer.WriteAttributeString("targetPntID", xsectionrefpnt.PointCtrl.PointName);
					}
				}

				// BuildFormの出力
				List<DbBuildForm> buildformListB = FindBuildFormListB(buildFormList);
				// FindBuildFormListB returns a new list, so the sort inside ExportBuildForm leaves
				// the caller's list alone. An empty result still leaves an XSection with no
				// BuildForm.
				if (buildformListB != null)
				{
					ExportBuildForm(dbConnection, writer, buildformListB, schemaVersion, nsTSF);
				}
				
				writer.WriteEndElement();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Bの要素で既存構造物を除いたビルドフォームのリストを返す
		/// </summary>
		/// <param name="buildFormList">ビルドフォームのリスト</param>
		/// <returns>属性Bのビルドフォームのみのリスト</returns>
		private static List<DbBuildForm> FindBuildFormListB(List<DbBuildForm> buildFormList)
		{
			// Keeps forms whose COMPOSED_POINT_EXIST bit is clear, in input order; returns null
			// only for a null input.
			List<DbBuildForm> ret = null;
			if (buildFormList != null)
			{
				ret = new List<DbBuildForm>(buildFormList.Count);
				foreach (DbBuildForm buildform in buildFormList)
				{
					if ((buildform.Attributes & ((int)BuildFormAttr.COMPOSED_POINT_EXIST)) == 0)	//属性B
					{
						ret.Add(buildform);
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Xセクションの要素を出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		private static bool ExportXSectionC(DBConnection dbConnection, XmlWriter writer, DbXSection xSection, List<DbBuildForm> buildFormList, SchemaVersion schemaVersion, string nsTSF)
		{
			// Second of the split pair. It uses the section's alternate fields XSectionName2,
			// ControlSect2, DirectionAngle2 and TargetPntID2, and always marks xSectChg true.
			if (dbConnection != null && writer != null && xSection != null && buildFormList != null)
			{
				writer.WriteStartElement("XSection", nsTSF);

				//name属性
				if (schemaVersion >= SchemaVersion.Version400 && !string.IsNullOrEmpty(xSection.XSectionName2))
				{
					writer.WriteAttributeString("name", xSection.XSectionName2);
				}

				//独自属性
				writer.WriteAttributeString("cumulativeDist", XmlWriteHelper.ToString(xSection.CumulativeDist));

				// xsectchg　属性は、true固定
				writer.WriteAttributeString("xSectChg", "true");

				//controlsect属性
				if (xSection.ControlSect2 != null && (xSection.ControlSect2 & 2) > 0)
				{
					// Set when the bit with value 2 is on in ControlSect2: 2 or 3 write
					// controlSect, while 0 or 1 do not.
					writer.WriteAttributeString("controlSect", "true");
				}

				if (schemaVersion >= SchemaVersion.Version400)
				{
					//directionAngle属性
					if (xSection.DirectionAngle2 != null)
					{
						writer.WriteAttributeString("directionAngle", XmlWriteHelper.ToString(xSection.DirectionAngle2.Value, 1e-05));
					}

					//targetPntID属性
					DbXSectionRefPnt xsectionrefpnt = SearchXSEctionRefPnt(dbConnection, xSection.TargetPntID2);
					if(xsectionrefpnt != null)
					{
						writer.WriteAttributeString("targetPntID", xsectionrefpnt.PointCtrl.PointName); 
					}
				}

				// Cセクション用のビルドフォーム出力
				List<DbBuildForm> buildformListC = FindBuildFormListC(buildFormList);
				if (buildformListC != null)
				{
					ExportBuildForm(dbConnection, writer, buildformListC, schemaVersion, nsTSF);
				}

				// ExistingBuildForm is written here, as in the single-element form, but not in the
				// first of the pair.
				if (schemaVersion >= SchemaVersion.Version400)
				{
					// ExistingBuildForm出力
					ExportExistingBuildForm(dbConnection, writer, xSection.XSectionID, nsTSF);
				}

				writer.WriteEndElement();

				return true;
			}

			return false;
		}

		/// <summary>
		/// Cの要素のみの、ビルドフォームのリストを返す
		/// </summary>
		/// <param name="buildFormList">ビルドフォームのリスト</param>
		/// <returns>属性Cのビルドフォームのリスト（無ければA、それも無ければB）</returns>
		private static List<DbBuildForm> FindBuildFormListC(List<DbBuildForm> buildFormList)
		{
			// Falls back in three steps. First it takes forms with the COMPOSED_POINT_EXIST bit;
			// if there are none, forms with FORM_CONTROL_TARGET clear; if still none, forms with
			// FORM_CONTROL_TARGET set. The last two steps together cover every form, so the result
			// is empty only for an empty input. For example, two forms without
			// COMPOSED_POINT_EXIST, one of them with FORM_CONTROL_TARGET, yield just the other
			// one.
			List<DbBuildForm> ret = null;
			if (buildFormList != null)
			{
				ret = new List<DbBuildForm>(buildFormList.Count);
				foreach (DbBuildForm buildform in buildFormList)
				{
					// まずはCを探す
					if ((buildform.Attributes & ((int)BuildFormAttr.COMPOSED_POINT_EXIST)) != 0)	//属性C
					{
						ret.Add(buildform);
					}
				}
				// Cが無い場合はAを入れる
				if (ret.Count == 0)
				{
					foreach (DbBuildForm buildform in buildFormList)
					{
						if ((buildform.Attributes & ((int)BuildFormAttr.FORM_CONTROL_TARGET)) == 0)	//属性A
						{
							ret.Add(buildform);
						}
					}
				}

				//Aもない場合はBを入れる
				if (ret.Count == 0)
				{
					foreach (DbBuildForm buildform in buildFormList)
					{
						if ((buildform.Attributes & ((int)BuildFormAttr.FORM_CONTROL_TARGET)) > 0)	//属性B
						{
							ret.Add(buildform);
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Writes one ExistingBuildForm per record for the section, each holding its composed
		/// points. An empty or null list writes nothing and returns false.
		/// </summary>
		private static bool ExportExistingBuildForm(DBConnection dbConnection, XmlWriter writer, int xSectionID, string nsTSF)
		{
			if (dbConnection != null && writer != null)
			{
				List<DbExistingBuildForm> listExtBuildForm = DbExistingBuildForm.GetExistingBuildFormListFromDB(dbConnection, xSectionID);
				if (listExtBuildForm != null && listExtBuildForm.Count > 0)
				{
					foreach (DbExistingBuildForm extBuildForm in listExtBuildForm)
					{
						writer.WriteStartElement("ExistingBuildForm", nsTSF);
						writer.WriteAttributeString("name", extBuildForm.Name);

						// ExistingComposedPntの出力
						ExportExistingComposedPnt(dbConnection, writer, extBuildForm, nsTSF);

						writer.WriteEndElement();
					}

					return true;
				}
			}

			return false;
		}

		private static bool ExportExistingComposedPnt(DBConnection dbConnection, XmlWriter writer, DbExistingBuildForm extBuildForm, string nsTSF)
		{
			if (dbConnection != null && writer != null && extBuildForm != null)
			{
				List<DbExistingComposedPnt> listExtComposedPnt = DbExistingComposedPnt.GetExistingComposedPntListFromDB(dbConnection, extBuildForm.ExistingBuildFormID);
				if (listExtComposedPnt != null && listExtComposedPnt.Count > 0)
				{
					foreach (DbExistingComposedPnt extComposedPnt in listExtComposedPnt)
					{
						writer.WriteStartElement("ExistingComposedPnt", nsTSF);

						writer.WriteAttributeString("name", extComposedPnt.Name);

						// The text content is CLOffset and H separated by one space, each
						// formatted by XmlWriteHelper.ToString.
						writer.WriteString(XmlWriteHelper.ToString(extComposedPnt.CLOffset) + " " + XmlWriteHelper.ToString(extComposedPnt.H));

						writer.WriteEndElement();		// ExistingComposedPnt
					}

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// DBからXセクションのビルドフォーム情報を抽出し、XmlWriterへ出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		/// <remarks>
		/// <para>更新内容</para>
		/// <List type="variable">
		/// <item><term>BuildForm</term></item>
		/// <item><term>ComposedPnt</term></item>
		/// </List>
		/// </remarks>
		private static bool ExportBuildForm(DBConnection dbConnection, XmlWriter writer, List<DbBuildForm> buildFormList, SchemaVersion schemaVersion, string nsTSF)
		{
			// Sorts the received list in place by BuildFormID, so in the single-element form the
			// list loaded in ExportXSection is reordered too.
			if (dbConnection != null && writer != null && buildFormList != null)
			{
				// BuildFormIDの昇順で並び替え
				buildFormList.Sort(CompareBuildFormID);

				foreach (DbBuildForm buildForm in buildFormList)
				{
					writer.WriteStartElement("BuildForm", nsTSF);

					//name属性
					writer.WriteAttributeString("name", buildForm.Name);

					//xSectType属性
					if (schemaVersion >= SchemaVersion.Version400)
					{
						// From 4.0 on each BuildForm carries xSectType, resolved through
						// DbXSectType.
						writer.WriteAttributeString("xSectType", ConvertXSectTypeToString(dbConnection, buildForm.XSectTypeID));
					}

					// 複合座標点
					ExportComposedPnt(dbConnection, writer, buildForm, schemaVersion, nsTSF);
					
					// Only 2.0 nests FormCtrlTarget inside each BuildForm, after its ComposedPnt
					// children. Passing 0 and null as the section arguments makes
					// ExportFormCtrlTarget select targets by build form.
					if (schemaVersion == SchemaVersion.Version200)
					{
						// 出来形管理ポイント
						ExportFormCtrlTarget(dbConnection, writer, buildForm, 0, null, schemaVersion, nsTSF);
					}

					writer.WriteEndElement();
				}
				
				return true;
			}

			return false;
		}

		/// <summary>
		/// ビルドフォームのxSectTypeIDを文字列表現に変換する
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="xSectTypeID">xセクションタイプのID</param>
		/// <returns>指定されたIDの文字列表現、失敗したら掘削工</returns>
		private static string ConvertXSectTypeToString(DBConnection dbConnection, int xSectTypeID)
		{
			string ret = string.Empty;
			DbXSectType xsecttype = DbXSectType.SearchDB(dbConnection, xSectTypeID);
			if (xsecttype != null)
			{
				ret = xsecttype.Name;
			}
			else
			{
				// 不正値の場合は掘削工を正常値にしています。共通仕様書では出来形計測できるものは、
				// 掘削工か、路盤工、表層工に限定されているためです。
				ret = "掘削工"; 
			}

			return ret;
		}

		/// <summary>
		/// Subtraction gives ascending order: IDs 7 and 3 give 4, so 3 sorts first.
		/// </summary>
		private static int CompareBuildFormID(DbBuildForm lhs, DbBuildForm rhs)
		{
			return lhs.BuildFormID - rhs.BuildFormID;
		}


		/// <summary>
		/// DBから出来形管理ターゲット情報を抽出し、XmlWriterへ出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		private static bool ExportFormCtrlTarget(DBConnection dbConnection, XmlWriter writer, DbBuildForm buildForm, int xsectionsID, List<DbXSection> xsectList, SchemaVersion schemaVersion, string nsTSF)
		{
			// A non-null buildForm selects its own targets, the 2.0 path; a null one selects all
			// targets of xsectionsID, the 4.0 path. The version then picks the writer for each
			// target, and an empty target list returns false.
			if (dbConnection != null && writer != null)
			{
				
				List<DbFormCtrlTarget> targetList = GetFormCtrlTargetListFromDB(dbConnection, buildForm, xsectionsID);
				if (targetList != null && targetList.Count > 0)
				{
					foreach (DbFormCtrlTarget target in targetList)
					{
						if (schemaVersion == SchemaVersion.Version200)
						{
							ExportFormCtrlTargetV2(dbConnection, writer, target, schemaVersion, nsTSF); // V2.0の出来形管理ターゲット
						}
						else
						{
							ExportFormCtrlTargetV4(dbConnection, writer, target, xsectList, schemaVersion, nsTSF); // V4.0以降の出来形管理ポイント
						}
					}

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Sorting by ascending FormCtrlTargetID fixes the output order regardless of database
		/// order.
		/// </summary>
		private static List<DbFormCtrlTarget> GetFormCtrlTargetListFromDB(DBConnection dbConnection, DbBuildForm buildForm, int xsectionsID)
		{
			List<DbFormCtrlTarget> targetList = null;
			if (buildForm != null)
			{
				targetList = DbFormCtrlTarget.GetFormCtrlTargetListFromDB(dbConnection, buildForm.BuildFormID);
			}
			else
			{
				// XSections全体
				targetList = DbFormCtrlTarget.GetFormCtrlTargetListAllFromDB(dbConnection, xsectionsID);
			}
			if (targetList != null && targetList.Count > 0)
			{
				// 出来形管理ターゲットID順に出力順序をかえて、出力する
				targetList.Sort(CompareFormCtrlTargetID);
			}
			
			return targetList;
		}
		/// <summary>
		/// Subtraction gives ascending order by target ID.
		/// </summary>
		private static int CompareFormCtrlTargetID(DbFormCtrlTarget lhs, DbFormCtrlTarget rhs)
		{
			return lhs.FormCtrlTargetID - rhs.FormCtrlTargetID;
		}

		/// <summary>
		/// 出来形管理ターゲット情報を出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XMLWRITERのインスタンス</param>
		/// <param name="target">出来形管理ターゲット情報</param>
		private static bool ExportFormCtrlTargetV2(DBConnection dbConnection, XmlWriter writer, DbFormCtrlTarget target, SchemaVersion schemaVersion, string nsTSF)
		{
			// The 2.0 form adds workType to the common attributes. Its text holds up to two
			// composed point codes from GetFormCtrlTargetPntTextNode.
			if (dbConnection != null && writer != null && target != null)
			{
				writer.WriteStartElement("FormCtrlTarget", nsTSF);

				// workType属性
				writer.WriteAttributeString("workType", XmlWriteHelper.GetFormCtrlWorkType(target.WorkType));

				// controlItem属性
				writer.WriteAttributeString("controlItem", XmlWriteHelper.GetFormCtrlItemType(target.ControlItem, schemaVersion));

				// targetScope属性
				writer.WriteAttributeString("targetScope", target.TargetScope);

				// targetRegio属性
				writer.WriteAttributeString("targetRegio", target.TargetRegio);

				// targetPntType属性
				writer.WriteAttributeString("targetPntType", XmlWriteHelper.GetFormCtrlPntType(target.TargetPntType, schemaVersion));

				// テキストノード
				string formCtrlTargetPntTextNode = GetFormCtrlTargetPntTextNode(dbConnection, target.FormCtrlTargetID);
				if (!string.IsNullOrEmpty(formCtrlTargetPntTextNode))
				{
					writer.WriteString(formCtrlTargetPntTextNode);
				}

				writer.WriteEndElement();		// FormCtrlTarget
				return true;
			}

			return false;
		}

		/// <summary>
		/// Joins the codes of at most the first two target points with one space: codes P1 and P2
		/// give "P1 P2", and a third point is ignored. The space is added before the second entry
		/// even when the first code lookup found nothing, which leaves a leading space.
		/// </summary>
		private static string GetFormCtrlTargetPntTextNode(DBConnection dbConnection, int formCtrlTargetID)
		{
			string ret = string.Empty;
			List<DbFormCtrlTargetPnt> formCtrlTargetPntList = DbFormCtrlTargetPnt.GetFormCtrlTargetPntListFromDB(dbConnection, formCtrlTargetID);
			if (formCtrlTargetPntList != null)
			{
				int ct = 0;
				foreach (DbFormCtrlTargetPnt tgtPnt in formCtrlTargetPntList)
				{
					if (ct == 1)
					{
						ret += " ";
					}
					DbComposedPnt cp = DbComposedPnt.SearchDB(dbConnection, tgtPnt.ComposedPntID);
					if (cp != null)
					{
						ret += cp.CPCode;
					}

					ct++;

					if (ct == 2)
					{
						break;
					}
				} // End of 出来形管理ポイントループ
			}


			return ret;
		}

		/// <summary>
		/// 出来形管理ターゲット情報を出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XMLWRITERのインスタンス</param>
		/// <param name="target">出来形管理ターゲット情報</param>
		private static bool ExportFormCtrlTargetV4(DBConnection dbConnection, XmlWriter writer, DbFormCtrlTarget target, List<DbXSection> xsectList, SchemaVersion schemaVersion, string nsTSF)
		{
			// The 4.0 form is written only when the target has points and FindBuildFormList
			// accepts all their build forms; otherwise the whole target is dropped. Unlike 2.0 it
			// has no workType and no text content.
			List<DbFormCtrlTargetPnt> formCtrlTargetPntList = DbFormCtrlTargetPnt.GetFormCtrlTargetPntListFromDB(dbConnection, target.FormCtrlTargetID);
			if (formCtrlTargetPntList != null && formCtrlTargetPntList.Count > 0)
			{
				List<DbBuildForm> bfList = FindBuildFormList(dbConnection, formCtrlTargetPntList, xsectList); // 計測しているビルドフォームを取得する
				if (bfList != null && bfList.Count > 0)
				{
					writer.WriteStartElement("FormCtrlTarget", nsTSF);

					// controlItem属性
					writer.WriteAttributeString("controlItem", XmlWriteHelper.GetFormCtrlItemType(target.ControlItem, schemaVersion));

					// targetScope属性
					writer.WriteAttributeString("targetScope", target.TargetScope);

					// targetRegio属性
					writer.WriteAttributeString("targetRegio", target.TargetRegio);

					// targetPntType属性
					writer.WriteAttributeString("targetPntType", XmlWriteHelper.GetFormCtrlPntType(target.TargetPntType, schemaVersion));


					ExportFormCtrlTargetPnt(dbConnection, writer, formCtrlTargetPntList, bfList, xsectList, nsTSF);

					writer.WriteEndElement();		// FormCtrlTarget
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Collects the build forms the target points lie on. A lookup happens whenever a point's
		/// build form ID differs from the last one looked up, so a run of points on one form adds
		/// it once, but a form met again later is added again. Every point's form must map to a
		/// section in xsectList with the ATTACH bit, or null is returned.
		/// </summary>
		private static List<DbBuildForm> FindBuildFormList(DBConnection dbConnection, List<DbFormCtrlTargetPnt> targetPntList, List<DbXSection> xsectList)
		{
			
			DbBuildForm bf = new DbBuildForm();
			List<DbBuildForm> bfList = new List<DbBuildForm>();

			// 出来形管理ポイントのリストから　ビルドフォーム情報の取得
			foreach (DbFormCtrlTargetPnt tgtPnt in targetPntList)
			{
				if (bf.BuildFormID != tgtPnt.BuildFormID)
				{
					bf = DbBuildForm.SearchDB(dbConnection, tgtPnt.BuildFormID);
					bfList.Add(bf);
				}
				DbXSection xsectFound = xsectList.Find(delegate(DbXSection xsection) { return bf.XSectionID == xsection.XSectionID; });
				if (xsectFound == null || ((xsectFound.Attributes & (int)XsectAttr.ATTACH) == 0))
				{
					// 出力しないビルドフォームが存在した場合は出力しない
					return null;
				}
			}

			return bfList;
		}

		/// <summary>
		/// Writes one FormCtrlTargetPnt per target point whose composed point, build form and
		/// section all resolve. buildForm and xsect carry the last match between iterations, so
		/// consecutive points on one form skip the searches.
		/// </summary>
		private static bool ExportFormCtrlTargetPnt(DBConnection dbConnection, XmlWriter writer, 
			List<DbFormCtrlTargetPnt> targetPntList, 
			List<DbBuildForm> bfList, // 抽出対象の出来形管理ポイントが乗っているビルドフォームリスト
			List<DbXSection> xsectList, // ビルドフォームを取る際に、対応するxセクションがアタッチされているかをチェックするためのxsectionリスト
			string nsTSF)
		{
			if (dbConnection != null && writer != null && targetPntList != null && xsectList != null && bfList != null)
			{
				DbBuildForm buildForm = null; // 初回はnull
				DbXSection xsect = null;
				foreach (DbFormCtrlTargetPnt tgtPnt in targetPntList)
				{
					DbComposedPnt cp = DbComposedPnt.SearchDB(dbConnection, tgtPnt.ComposedPntID);
					if (cp != null)
					{
						if (FindBuilfForm_XSection(dbConnection, bfList, xsectList, tgtPnt, cp, ref buildForm, ref xsect))
						{
							writer.WriteStartElement("FormCtrlTargetPnt", nsTSF);
							// cumulativeDist comes from the section, not from the point, so all
							// points on one form share it. xSectChg needs both the section flag
							// and the form's CheckAttributesXSectChg result.
							writer.WriteAttributeString("cumulativeDist", XmlWriteHelper.ToString(xsect.CumulativeDist));
							if (xsect.XSectChg && buildForm.CheckAttributesXSectChg(dbConnection))
							{
								writer.WriteAttributeString("xSectChg", "true");
							}
							writer.WriteAttributeString("buildFormName", buildForm.Name);
							writer.WriteAttributeString("code", cp.CPCode);
							writer.WriteEndElement(); // FormCtrlTargetPnt
						}
					}
				}

				return true;
			}

			return false;
		}
		/// <summary>
		/// The searches run only when the composed point's build form ID differs from the cached
		/// form's ID; a null cache is first replaced by a new DbBuildForm so the comparison can
		/// run. The section is found through the build form's XSectionID, and true is returned only
		/// when both the form and the section were found.
		/// </summary>
		private static bool FindBuilfForm_XSection(DBConnection dbConnection, List<DbBuildForm> bfList, List<DbXSection> xsectList, 
				DbFormCtrlTargetPnt tgtPnt, DbComposedPnt cp, ref DbBuildForm buildForm , ref DbXSection xsec)
		{
			if (dbConnection != null && tgtPnt != null && xsectList != null && cp != null)
			{
				if (buildForm == null)
				{
					buildForm = new DbBuildForm();
				}
				if (buildForm.BuildFormID != cp.BuildFormID)
				{
					buildForm = FindBuildForm(bfList, cp);
					if (xsec == null)
					{
						xsec = new DbXSection();
					}
					xsec = FindXSection(xsectList, buildForm, xsec.XSectionID);
				}


				if (buildForm != null && xsec != null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Matches by BuildFormID within bfList only, so forms outside the list built by
		/// FindBuildFormList are not found.
		/// </summary>
		private static DbBuildForm FindBuildForm(List<DbBuildForm> bfList, DbComposedPnt cp)
		{
			DbBuildForm ret = null;
			if (bfList != null && cp != null)
			{
				ret = bfList.Find(delegate(DbBuildForm bf) { return (cp.BuildFormID == bf.BuildFormID); });
			}

			return ret;
		}
		/// <summary>
		/// Matches the section whose XSectionID equals the build form's XSectionID; a null build
		/// form gives null.
		/// </summary>
		private static DbXSection FindXSection(List<DbXSection> xsectList, DbBuildForm buildForm, int xSectionID)
		{
			DbXSection ret = null;
			if (xsectList != null && buildForm != null)
			{
				ret = xsectList.Find(delegate(DbXSection xsection) { return (buildForm.XSectionID == xsection.XSectionID); });
			}

			return ret;
		}
		/// <summary>
		/// DBから複合座標点情報を抽出し、XmlWriterへ出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		/// <remarks>
		/// <para>更新内容</para>
		/// <List type="variable">
		/// <item><term>ComposedPnt</term></item>
		/// </List>
		/// </remarks>
		private static bool ExportComposedPnt(DBConnection dbConnection, XmlWriter writer, DbBuildForm buildForm, SchemaVersion schemaVersion, string nsTSF)
		{
			// The list holds the center point, the left points, the center again, then the right
			// points. Only index 0 and non-center entries are written, so the repeated center is
			// not output but serves as the previous point for the first right point. For example
			// [C, L1, L2, C, R1] writes C, L1, L2 and R1, with L1 measured from C, L2 from L1 and
			// R1 from C.
			List<DbComposedPnt> listComposedPnt = GetComposedPntFromDB(dbConnection, buildForm.BuildFormID); // [センター、左、センター、右]の順番でリストを受け取る
			if (listComposedPnt != null)
			{
				for (int i = 0; i < listComposedPnt.Count; i++)
				{
					DbComposedPnt prevPnt = (i == 0) ? null : listComposedPnt[i - 1];
					DbComposedPnt cp = listComposedPnt[i];
					if (i == 0 || cp.LocationType != LocationType.Center)
					{
						writer.WriteStartElement("ComposedPnt", nsTSF);
						writer.WriteAttributeString("code", cp.CPCode);
						writer.WriteAttributeString("location", XmlWriteHelper.GetLocationType(cp.LocationType));
						if (cp.ComponentType != null)// 部品情報の出力
						{
							writer.WriteAttributeString("componentType", XmlWriteHelper.GetComponentType(cp.ComponentType, schemaVersion));
						}
						// seriesPnt appears only for an explicit false.
						if (cp.SeriesPnt == false)
						{
							writer.WriteAttributeString("seriesPnt", "false");
						}
						// The slope kind is written as slopeType in 2.0 and as dataType otherwise,
						// and skipped when the helper returns an empty string.
						string strSlopeType = XmlWriteHelper.GetSlopeType(cp.SlopeType, schemaVersion); // 法勾配の種別の出力
						if (string.IsNullOrEmpty(strSlopeType) == false)
						{
							string attrNmSloptType = GetAttrSloptType(schemaVersion);
							writer.WriteAttributeString(attrNmSloptType, strSlopeType);
						}

						if (cp.Existence != null)
						{
							// existence is omitted when null and otherwise written as true or
							// false.
							writer.WriteAttributeString("existence", (cp.Existence.Value ? "true" : "false"));
						}


						// The first written point gets absolute values and later points get
						// difference-based pairs, as GetSlopeData computes them.
						string slopedata = GetSlopeData(cp, prevPnt, schemaVersion);
						if (string.IsNullOrEmpty(slopedata) == false)
						{
							writer.WriteString(slopedata);
						}
						writer.WriteEndElement();
					}
				}
				
				return true;
			}

			return false;
		}

		/// <summary>
		/// DBから必要なComposedPntのデータを取得する。
		/// 順番は中心、左、中心、右の順番で値が取得される
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="buildFormID">BuildFormID</param>
		/// <returns>DbComposedPntの結合リストを返す</returns>
		private static List<DbComposedPnt> GetComposedPntFromDB(DBConnection dbConnection, int buildFormID)
		{
			// Each part is added only when found. With no center, the list is left points then
			// right points, and index 0 in ExportComposedPnt is the first left point. Null is
			// returned when all three queries find nothing.
			List<DbComposedPnt> ret = null;

			// 中心
			DbComposedPnt cpC = DbComposedPnt.GetCenterComposedPntFromDB(dbConnection, buildFormID);
			if (cpC != null)
			{
				if (ret == null)
				{
					ret = new List<DbComposedPnt>();
				}

				ret.Add(cpC);
			}

			// 左
			List<DbComposedPnt> cpLst = DbComposedPnt.GetLeftComposedPntListFromDB(dbConnection, buildFormID);
			if (cpLst != null)
			{
				if (ret == null)
				{
					ret = new List<DbComposedPnt>();
				}
				ret.AddRange(cpLst);
			}

			// 右側の基点として、中心をここで入れる
			if (cpC != null)
			{ 
				if (ret == null)
				{
					ret = new List<DbComposedPnt>();
				}
				ret.Add(cpC);
			}

			// 右	
			List<DbComposedPnt> cpLst3 = DbComposedPnt.GetRightComposedPntListFromDB(dbConnection, buildFormID);
			if (cpLst3 != null)
			{
				if (ret == null)
				{
					ret = new List<DbComposedPnt>();
				}
				ret.AddRange(cpLst3);
			}

			return ret;
		}
		private static string GetAttrSloptType(SchemaVersion schemaVersion)
		{
			if (schemaVersion == SchemaVersion.Version200)
			{
				return "slopeType";	// 2.0
			}
			else
			{
				return "dataType";	// 4.0
			}
		}

		/// <summary>
		/// A point with no previous point gets its absolute CLOffset and H. Later points use
		/// differences from the previous point. The horizontal difference is previous minus current
		/// for left points and current minus previous otherwise, while the height difference is
		/// always current minus previous.
		/// </summary>
		private static string GetSlopeData(DbComposedPnt composedPnt, DbComposedPnt prevPnt, SchemaVersion schemaVersion)
		{
			if (prevPnt == null)
			{
				return XmlWriteHelper.ToString(composedPnt.CLOffset) + " " + XmlWriteHelper.ToString(composedPnt.H);
			}

			Distance clDiff = (composedPnt.LocationType == LocationType.Left) ?
			                  (prevPnt.CLOffset - composedPnt.CLOffset) : (composedPnt.CLOffset - prevPnt.CLOffset);
			Distance hDiff = (composedPnt.H - prevPnt.H);

			double out_double;
			if (GetSloptTypePercent(composedPnt.SlopeType, schemaVersion)) // 法勾配が割合表示か
			{
				// Percent form: the height difference over the absolute horizontal difference,
				// times 100, with a zero horizontal difference giving 0. For a previous point at
				// CLOffset 2.0 and H 10.0 and a right point at 5.0 and 8.5, clDiff is 3.0 and
				// hDiff is -1.5, so the second value is -50.000.
				out_double = (clDiff == 0) ? 0 : hDiff / Math.Abs(clDiff) * 100; // 0除算を避ける
				return XmlWriteHelper.ToString(clDiff) + " " + out_double.ToString("f3");
			}
			else if (composedPnt.SlopeType == SlopeType.WidthHeight)
			{
				// Width-and-height form writes both differences unchanged: 3.0 and -1.5 in the
				// example above.
				return XmlWriteHelper.ToString(clDiff) + " " + XmlWriteHelper.ToString(hDiff);
			}
			else
			{
				// Every remaining type writes the height difference first, then a ratio of
				// horizontal to vertical change.
				if (schemaVersion == SchemaVersion.Version200) // 2.0かどうか
				{
					// 逆数にしない
					out_double = (hDiff == 0) ? 0 : Math.Abs(clDiff / hDiff);
					// 2.0 takes the absolute ratio to one decimal: |3.0 / -1.5| gives 2.0. A zero
					// height difference gives 0.
					return XmlWriteHelper.ToString(hDiff) + " " + out_double.ToString("f1");
				}
				else
				{
					// Later versions keep the sign of clDiff, divide by |hDiff| and use three
					// decimals: 3.0 / 1.5 gives 2.000. A zero height difference gives 0.
					out_double = (hDiff == 0) ? 0 : clDiff / Math.Abs(hDiff); // 法勾配を出す
					return XmlWriteHelper.ToString(hDiff) + " " + out_double.ToString("f3");
				}
			}

		}

		/// <summary>
		/// In 2.0 every slope type other than WidthHeight and RateHeight counts as percent; in
		/// later versions only PercentWidth does.
		/// </summary>
		private static bool GetSloptTypePercent(SlopeType slopeType, SchemaVersion schemaVersion)
		{
			if (schemaVersion == SchemaVersion.Version200)
			{
				return (slopeType != SlopeType.WidthHeight && slopeType != SlopeType.RateHeight);
			}
			return (slopeType == SlopeType.PercentWidth);
		}

		/// <summary>
		/// 測定点情報を抽出し、XmlWriterへ出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		/// <remarks>
		/// <para>更新内容</para>
		/// <List type="variable">
		/// <item><term>MeasurePnts</term></item>
		/// <item><term>MeasurePnt</term></item>
		/// </List>
		/// </remarks>
		public static bool ExportMsrPnts(DBConnection dbConnection, XmlWriter writer,
			SchemaVersion schemaVersion, string nsTSF)
		{
			// Measure tables are grouped and ordered, and each deliverable group becomes one
			// MeasurePnts element. Stations referenced by the written points are collected in
			// listStation and written as SurveySets after all MeasurePnts.
			if (dbConnection != null && writer != null)
			{
				// 測定点から参照されたステーションのリスト（重複なし）
				List<DbStation> listStation = null;

				// 計測テーブルをまとめたリストを取り出す
				List<List<DbFormControlMeasurePnts>> list2DMsrPnts = GetMeasurePntsListFromDB(dbConnection, schemaVersion); 
				if (list2DMsrPnts != null)
				{
					foreach (List<DbFormControlMeasurePnts> list in list2DMsrPnts)
					{
						// The group's first table supplies the Deliverable flag and every
						// MeasurePnts attribute, while the points of all tables in the group are
						// merged.
						DbFormControlMeasurePnts msrPnts = list[0];
						
						// 計測テーブルの取得
						List<DbFormControlMeasurePnt> listMsrPnt = GetMeasurePntListFromDB(dbConnection, list);
							
						// 計測テーブルが取得出来た
						if(msrPnts.Deliverable && listMsrPnt != null && listMsrPnt.Count > 0) // 納品対象のとき
						{
							// 決められた順序で出力していく
							ExportMsrPnts(dbConnection, writer, msrPnts, listMsrPnt, ref listStation, schemaVersion, nsTSF);

						}// 計測テーブルが取得出来た
					} // End of 計測テーブルのリスト

					// 器械設置情報の出力
					if (listStation != null && listStation.Count > 0)
					{
						// SurveySets exist only when some point referenced a known station, which
						// happens only from 4.0 on, because stations are collected only there.
						ExportSurveySets(dbConnection, writer, listStation, nsTSF);
					}

					return true;
				}// 計測テーブルのリスト
			} // Null Check

			return false;
		}

		/// <summary>
		/// Each table joins the first group that already holds a matching table, or otherwise
		/// starts a new group. The groups are then sorted by CompareMeasurePntsClassification.
		/// Returns null when no tables are found.
		/// </summary>
		private static List<List<DbFormControlMeasurePnts>> GetMeasurePntsListFromDB(DBConnection dbConnection, SchemaVersion schemaVersion)
		{
			List<List<DbFormControlMeasurePnts>> list2DMsrPnt = null;
			List<DbFormControlMeasurePnts> listMsrPnts = DbFormControlMeasurePnts.GetMeasurePntsListFromDB(dbConnection);
			if (listMsrPnts != null)
			{

				foreach (DbFormControlMeasurePnts msrPnts in listMsrPnts)
				{
					List<DbFormControlMeasurePnts> msrPntsListIndex = FindFormControlMeasurePnts(list2DMsrPnt, msrPnts, schemaVersion);
					if (msrPntsListIndex != null) // 該当リストの取得ができた
					{
						msrPntsListIndex.Add(msrPnts);
					}
					else
					{
						List<DbFormControlMeasurePnts> msrPntsList = new List<DbFormControlMeasurePnts>(); // リストの生成
						if (msrPntsList != null)
						{
							msrPntsList.Add(msrPnts);
							if (list2DMsrPnt == null)
							{
								list2DMsrPnt = new List<List<DbFormControlMeasurePnts>>();
							}
							list2DMsrPnt.Add(msrPntsList);
						}
					}
				} // End of 計測テーブルループ

				if (list2DMsrPnt != null)
				{
					list2DMsrPnt.Sort(CompareMeasurePntsClassification);
				}
			}

			return list2DMsrPnt;
		}
		private static List<DbFormControlMeasurePnts> FindFormControlMeasurePnts(List<List<DbFormControlMeasurePnts>> lst2DMsrPnt, DbFormControlMeasurePnts msrPnts, SchemaVersion schemaVersion)
		{
			if (lst2DMsrPnt != null && msrPnts != null)
			{
				return lst2DMsrPnt.Find(delegate(List<DbFormControlMeasurePnts> list) { return CompareMeasurePnts(list, msrPnts, schemaVersion); });
			}

			return null;
		}
		/// <summary>
		/// A table matches a group if any member matches it, using the 4.0 rules from Version400 up
		/// and the 2.0 rules below that.
		/// </summary>
		private static bool CompareMeasurePnts(List<DbFormControlMeasurePnts> list, DbFormControlMeasurePnts input, SchemaVersion schemaVersion)
		{
			DbFormControlMeasurePnts found = null;
			if (schemaVersion >= SchemaVersion.Version400)
			{
				found = list.Find(delegate(DbFormControlMeasurePnts msrPnts) { return CompareMeasurePntsV4(msrPnts, input); });
			}
			else
			{
				found = list.Find(delegate(DbFormControlMeasurePnts msrPnts) { return CompareMeasurePntsV2(msrPnts, input); });
			}

			return (found != null); // 見つかったらtrue
		}
		/// <summary>
		/// 4.0 grouping ignores work name and observer: classification, note and alignment must
		/// match.
		/// </summary>
		private static bool CompareMeasurePntsV4(DbFormControlMeasurePnts lhs, DbFormControlMeasurePnts rhs)
		{
			return lhs.Classification == rhs.Classification && CompareString(lhs.Note, rhs.Note)
				   && lhs.AlignmentID == rhs.AlignmentID;
		}
		/// <summary>
		/// 2.0 grouping also requires the same work name and observer.
		/// </summary>
		private static bool CompareMeasurePntsV2(DbFormControlMeasurePnts lhs, DbFormControlMeasurePnts rhs)
		{
			return lhs.Classification == rhs.Classification && CompareString(lhs.WorkName, rhs.WorkName)
				   && CompareString(lhs.Observer, rhs.Observer) && CompareString(lhs.Note, rhs.Note)
				   && lhs.AlignmentID == rhs.AlignmentID;
		}
		/// <summary>
		/// Null and empty count as equal, so a table with a null note groups with one whose note is
		/// empty.
		/// </summary>
		private static bool CompareString(string lhs, string rhs)
		{
			if (lhs == rhs)
			{
				return true;
			}
			return (string.IsNullOrEmpty(lhs) && string.IsNullOrEmpty(rhs));
		}
		/// <summary>
		/// Groups are ordered by the first table's alignment ID, then by classification rank, then
		/// by the first table's FCMsrPntsID, all ascending. For example, two groups on alignment 3
		/// with byInspector (rank 4) and FormControl (rank 1) put FormControl first, and unknown
		/// classifications rank 7, last.
		/// </summary>
		private static int CompareMeasurePntsClassification(List<DbFormControlMeasurePnts> lhs, List<DbFormControlMeasurePnts> rhs)
		{
			// An empty group compares equal to anything.
			if (lhs.Count == 0 || rhs.Count == 0)
			{
				return 0;
			}
			
			// 区分の比較には数値が必要なためのコード
			int lhsClass;
			switch (lhs[0].Classification)
			{
				case "FormControl":					lhsClass = 1; break;
				case "QualityInspection":			lhsClass = 2; break;
				case "bySupervisor":				lhsClass = 3; break;
				case "byInspector":					lhsClass = 4; break;
				case "ExtraFormControl":			lhsClass = 5; break;
				case "Any":							lhsClass = 6; break;
				default:							lhsClass = 7; break;
			}
			int rhsClass;
			switch (rhs[0].Classification)
			{
				case "FormControl":					rhsClass = 1; break;
				case "QualityInspection":			rhsClass = 2; break;
				case "bySupervisor":				rhsClass = 3; break;
				case "byInspector":					rhsClass = 4; break;
				case "ExtraFormControl":			rhsClass = 5; break;
				case "Any":							rhsClass = 6; break;
				default:							rhsClass = 7; break;
			}

			int ret = lhs[0].AlignmentID - rhs[0].AlignmentID;			// 路線IDの比較（小→大：昇順）
			if (ret == 0)
			{
				ret = lhsClass - rhsClass;									// 区分の比較（小→大：昇順）
				if (ret == 0)
				{
					ret = lhs[0].FCMsrPntsID - rhs[0].FCMsrPntsID;			// FCMsrPntsIDの比較（小→大：昇順）
				}
			}

			return ret;
		}

		/// <summary>
		/// DBから測定点テーブルを取得する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="listMsrPnts">計測テーブルのリスト</param>
		/// <returns>測定点テーブルのリストを返す</returns>
		private static List<DbFormControlMeasurePnt> GetMeasurePntListFromDB(DBConnection dbConnection, List<DbFormControlMeasurePnts> listMsrPnts)
		{
			// Merges the points of all tables in a group into one list sorted by point ID, so
			// points from different tables interleave by ID. Returns null if no table yields a
			// list.
			List<DbFormControlMeasurePnt> lstRet = null;
			if (dbConnection != null && listMsrPnts != null)
			{
				// 測定点テーブルの取得
				foreach (DbFormControlMeasurePnts item in listMsrPnts)
				{
					List<DbFormControlMeasurePnt> msrPntList = DbFormControlMeasurePnt.GetMeasurePntListFromDB(dbConnection, item.FCMsrPntsID);
					if (msrPntList != null)
					{
						if (lstRet == null)
						{
							lstRet = new List<DbFormControlMeasurePnt>();
						}
						lstRet.AddRange(msrPntList);
					}
				}

				if (lstRet != null)
				{
					// 計測IDの小から大の昇順で並び替えを行う
					lstRet.Sort(CompareMeasurePntID);
				}
			}

			return lstRet;
		}
		private static int CompareMeasurePntID(DbFormControlMeasurePnt lhs, DbFormControlMeasurePnt rhs)
		{
			return lhs.FCMsrPntID - rhs.FCMsrPntID; // 計測IDの小から大で並び替え
		}

		/// <summary>
		/// 計測テーブルの情報を出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <param name="msrPnts">DBから抽出した計測テーブル</param>
		/// <param name="lstMsrPnt">DBから抽出した測定点テーブルのリスト</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		private static bool ExportMsrPnts(DBConnection dbConnection, XmlWriter writer,
			DbFormControlMeasurePnts msrPnts, List<DbFormControlMeasurePnt> lstMsrPnt,
			ref List<DbStation> surveySetsList, SchemaVersion schemaVersion, string nsTSF)
		{
			// MeasurePntの内部構造はExportMsrPntメソッドで出力する
			if (dbConnection != null && writer != null && msrPnts != null && lstMsrPnt != null)
			{
				// koujimei appears only in 2.0, since GetWorkName returns empty for other
				// versions; the observer's attribute name also changes by version.
				writer.WriteStartElement("MeasurePnts", nsTSF);
				writer.WriteAttributeString("classification", msrPnts.Classification);
				string workName = GetWorkName(schemaVersion, msrPnts);
				if (string.IsNullOrEmpty(workName) == false)
				{
					writer.WriteAttributeString("koujimei", workName);
				}

				if (!string.IsNullOrEmpty(msrPnts.Observer))
				{
					string operatorAtribute = GetOperatorAttribute(schemaVersion);
					writer.WriteAttributeString(operatorAtribute, msrPnts.Observer);
				}

				// refAlign is omitted when the alignment ID does not resolve.
				DbAlignment ag = DbAlignment.SearchDB(dbConnection, msrPnts.AlignmentID);
				if (ag != null)
				{
					writer.WriteAttributeString("refAlign", ag.Name);
				}

				if (!string.IsNullOrEmpty(msrPnts.Note))					// 備考
				{
					writer.WriteAttributeString("desc", msrPnts.Note);
				}

				// 各測定点(MeasurePnt)の出力
				ExportMsrPnt(dbConnection, writer, msrPnts, lstMsrPnt, ref surveySetsList, schemaVersion, nsTSF);

				writer.WriteEndElement();

				return true;
			}

			return false;
		}

		private static string GetWorkName(SchemaVersion schemaVersion, DbFormControlMeasurePnts msrPnts)
		{
			if (msrPnts != null && schemaVersion == SchemaVersion.Version200)
			{
				return msrPnts.WorkName;
			}

			return string.Empty;
		}

		private static string GetOperatorAttribute(SchemaVersion schemaVersion)
		{
			if (schemaVersion == SchemaVersion.Version200)
			{
				return "sokuteisha";
			}
			else
			{
				return "operator";
			}
		}

		/// <summary>
		/// 施工履歴タグ下の、1つの計測テーブルから派生する測定点の出力を行う
		/// 
		/// Version2.0 MeasurePntの出力
		/// Version4.0 MeasurePntの出力
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <param name="msrPnts">計測テーブル</param>
		/// <param name="lstMsrPnt">測定点テーブルのリスト</param>
		/// <returns>正常終了：true, 失敗：false</returns>
		private static bool ExportMsrPnt(DBConnection dbConnection, XmlWriter writer,
			DbFormControlMeasurePnts msrPnts, List<DbFormControlMeasurePnt> lstMsrPnt,
			ref List<DbStation> surveySetsList, SchemaVersion schemaVersion, string nsTSF)
		{
			// ポイント名テーブルを用意して、ポイント名を取得する
			if (dbConnection != null && writer != null)
			{
				// The point name table and station table are loaded once per MeasurePnts group and
				// reused for every point in it.
				List<DbPointNameControl> lstPtNameCtrl = DbPointNameControl.SearchDB(dbConnection, null); // NULLを指定するとすべて取得
				List<DbStation> lstStation = DbStation.GetStationListFromDB(dbConnection);
				// Version4.0以降はStation情報がなければ終了する
				if (lstPtNameCtrl != null)
				{
					if (schemaVersion >= SchemaVersion.Version400)
					{
						// From 4.0 on, an empty or missing station table ends the method with
						// false after the MeasurePnts start tag and attributes are written, and
						// the caller then closes that element with no points.
						if (lstStation == null || lstStation.Count == 0)
						{
							return false;
						}
					}

					foreach (DbFormControlMeasurePnt item in lstMsrPnt)
					{
						// TS、GNSS、Importテーブルを探って、測定点の生データを探し出す
						DbTSRawData tsRaw = null;
						DbGPSRawData gpsRaw = null;
						DbImpRawData impRaw = null;
						// At most one of tsRaw, gpsRaw or impRaw is filled, chosen by the first ID
						// set on the point in that order, and rawBase refers to the same record.
						IDbRawBaseProp rawBase = SeachRawData(dbConnection, item, ref tsRaw, ref gpsRaw, ref impRaw); // 生計測値を取得する
						// A point whose raw record cannot be found aborts the whole export with
						// XmlSchemaException.
						if (rawBase == null)
						{
							// 生データが無いのは不正なデータ
							throw new XmlSchemaException();
						}

						writer.WriteStartElement("MeasurePnt", nsTSF);
						string rawPntName = FindRawPointName(lstPtNameCtrl, rawBase); // 生データを使って、対応したpntNameを探す 
						if (!string.IsNullOrEmpty(rawPntName))
						{
							writer.WriteAttributeString("pntName", rawPntName);
						}

						DbXSection xSection = SearchXSection(dbConnection, msrPnts, item);
						if (xSection != null)
						{
							// controlSect carries the section's cumulative distance rather than a
							// flag. It is absent for ExtraFormControl groups, whose points get no
							// section.
							writer.WriteAttributeString("controlSect", XmlWriteHelper.ToString(xSection.CumulativeDist));
							if (IsOutputXSectChg(dbConnection, item, schemaVersion, xSection))
							{
								writer.WriteAttributeString("xSectChg", "true");
							}
						}
						string targetPoint = SearchTargetPoint(dbConnection, item); // データに登録されているコードから、TargetPointを探す
						if (!string.IsNullOrEmpty(targetPoint))
						{
							writer.WriteAttributeString("targetPnt", targetPoint);// NULLなら出力しない
						}

						// The point's own cumulative distance and CLOffset are always written,
						// while timeStamp comes from the raw record's measurement date.
						writer.WriteAttributeString("cumulativeDist", XmlWriteHelper.ToString(item.CumulativeDist));

						string buildFormName = string.Empty;
						if (SearchBuildFormName(dbConnection, item, schemaVersion, ref buildFormName)) // 見つかったら、buildFormNameを返す
						{
							writer.WriteAttributeString("buildFormName", buildFormName);
						}

						writer.WriteAttributeString("cLOffset", XmlWriteHelper.ToString(item.CLOffset));
						writer.WriteAttributeString("timeStamp", XmlWriteHelper.ToLocalTime(rawBase.MsrDate)); // 生データの計測日時

						if (schemaVersion >= SchemaVersion.Version400)
						{
							string prismMethod = GetMeasureTarget(tsRaw, impRaw);
							if (!string.IsNullOrEmpty(prismMethod))
							{
								writer.WriteAttributeString("prismMethod", prismMethod);
							}

							string stationName = string.Empty;

							// FindStation names the station "Stn" plus its ID, matching the
							// SurveySets name, and AddListStation puts each referenced station
							// into the shared list once.
							DbStation st = FindStation(rawBase, lstStation, ref stationName); // 生テーブルから探す
							if (!string.IsNullOrEmpty(stationName))
							{
								writer.WriteAttributeString("surveySets", stationName);
								AddListStation(st, ref surveySetsList); // ステーションリストに入れる
							}


							// Satellite count, RMS and epoch count come from the GPS record if
							// there is one, otherwise from the import record; TS points get none
							// of them.
							if (gpsRaw != null)
							{
								// satNumとrmsとepocNumは取得できた場合だけ出力する
								if (gpsRaw.NumSatellite != null)
								{
									writer.WriteAttributeString("satNum", XmlWriteHelper.ToString(gpsRaw.NumSatellite));
								}
								if (gpsRaw.RMS != null)
								{
									writer.WriteAttributeString("rms", XmlWriteHelper.ToString((Distance)gpsRaw.RMS.Value));
								}
								if (gpsRaw.EpocNum != null)
								{
									writer.WriteAttributeString("epocNum", gpsRaw.EpocNum.ToString());
								}
							}
							else if (impRaw != null)
							{
								// satNumとrmsとepocNumは取得できた場合だけ出力する
								if (impRaw.NumSatellite != null)
								{
									writer.WriteAttributeString("satNum", XmlWriteHelper.ToString(impRaw.NumSatellite));
								}
								if (impRaw.RMS != null)
								{
									writer.WriteAttributeString("rms", XmlWriteHelper.ToString((Distance)impRaw.RMS.Value));
								}
								if (impRaw.EpocNum != null)
								{
									writer.WriteAttributeString("epocNum", XmlWriteHelper.ToString(impRaw.EpocNum));
								}
							}
						}

						// 備考の出力
						if (!string.IsNullOrEmpty(item.Note))
						{
							writer.WriteAttributeString("desc", item.Note);
						}



						// 座標値の出力
						Coordinate? coord = SearchCoord(dbConnection, rawBase.CoordID); // 生データの座標IDから座標値を取得する
						// The coordinate text is written only when the raw record's coordinate has
						// N, E and Z.
						if (coord != null)
						{
							writer.WriteString(XmlWriteHelper.ToString(coord.Value));
						}
						writer.WriteEndElement();
					}

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Only the first non-null ID, tested in TS, GPS, Imp order, is looked up. The other ref
		/// outputs keep their caller values, which ExportMsrPnt sets to null.
		/// </summary>
		private static IDbRawBaseProp SeachRawData(DBConnection dbConnection, DbFormControlMeasurePnt msrPnt, ref DbTSRawData tsRaw, ref DbGPSRawData gpsRaw, ref DbImpRawData impRaw)
		{
			IDbRawBaseProp ret = null;

			if (dbConnection != null && msrPnt != null)
			{

				if (msrPnt.TSRawID != null)
				{
					ret = tsRaw = DbTSRawData.SearchDB(dbConnection, msrPnt.TSRawID.Value);
				}
				else if (msrPnt.GPSRawID != null)
				{
					ret = gpsRaw = DbGPSRawData.SearchDB(dbConnection, msrPnt.GPSRawID.Value);
				}
				else if (msrPnt.ImpRawID != null)
				{
					ret = impRaw = DbImpRawData.SearchDB(dbConnection, msrPnt.ImpRawID.Value);
				}
			}

			return ret;
		}

		/// <summary>
		/// 計測点名リストから、rawに記録されているpointIdに対応するポイント名を取得する
		/// </summary>
		/// <param name="ptNameList">計測点名リスト</param>
		/// <param name="raw">探索対象のpointIDを含む生テーブル</param>
		/// <returns>ポイント名（見つからない場合は空文字）</returns>
		private static string FindRawPointName(List<DbPointNameControl> ptNameList, IDbRawBaseProp raw)
		{

			// Matches the raw record's PointID against the preloaded name list; no match gives an
			// empty string, so pntName is omitted.
			if (ptNameList != null && raw != null)
			{
				DbPointNameControl ptNameFound = ptNameList.Find(delegate(DbPointNameControl ptnctl) { return ptnctl.PointID == raw.PointID; });
				if (ptNameFound == null)
				{
					return string.Empty;
				}
				else
				{
					return ptNameFound.PointName;
				}
			}

			return string.Empty;

		}

		/// <summary>
		/// ExtraFormControl points never get a section, and a null XSectionID also gives null.
		/// </summary>
		private static DbXSection SearchXSection(DBConnection dbConnection, DbFormControlMeasurePnts msrPnts, DbFormControlMeasurePnt msrPnt)
		{
			if ((msrPnts.Classification != "ExtraFormControl"))
			{
				if (msrPnt.XSectionID != null)
				{
					return DbXSection.SearchDB(dbConnection, msrPnt.XSectionID.Value);
				}
			}

			return null;
		}


		/// <summary>
		/// Applies only from 4.0 on. The point must name a build form, and both that form's
		/// CheckAttributesXSectChg and the section's XSectChg must be true.
		/// </summary>
		private static bool IsOutputXSectChg(DBConnection dbConnection, DbFormControlMeasurePnt msrPnt, SchemaVersion schemaVersion, DbXSection xSection)
		{
			if (dbConnection != null && msrPnt != null && xSection != null && schemaVersion >= SchemaVersion.Version400)
			{
				if (msrPnt.BuildFormID != null)
				{
					DbBuildForm bf = DbBuildForm.SearchDB(dbConnection, msrPnt.BuildFormID.Value);
					if (bf != null)
					{
						// Xセクションとビルドフォームの属性の両方が出力してよい場合にのみ出力
						return (xSection.XSectChg && bf.CheckAttributesXSectChg(dbConnection));
					}
				}
			}

			return false;
		}

		/// <summary>
		/// With a TargetPointID, the composed point's code is used, or an empty string if that
		/// point is missing. Without one, the point's UserCode is returned as stored, possibly
		/// null, and the caller skips it.
		/// </summary>
		private static string SearchTargetPoint(DBConnection dbConnection, DbFormControlMeasurePnt msrPnt)
		{
			if (dbConnection != null && msrPnt != null)
			{
				if (msrPnt.TargetPointID != null)
				{
					DbComposedPnt cp = SearchComposedPnt(dbConnection, msrPnt.TargetPointID);
					if (cp == null)
					{
						return string.Empty;
					}
					else
					{
						return cp.CPCode;
					}
				}
				else
				{
					return msrPnt.UserCode;
				}
			}

			return string.Empty;
		}

		private static DbComposedPnt SearchComposedPnt(DBConnection dbConnection, int? targetPointID)
		{
			if (dbConnection != null && targetPointID != null)
			{
				return DbComposedPnt.SearchDB(dbConnection, targetPointID.Value);
			}

			return null;

		}

		/// <summary>
		/// Below 4.0 it returns false and no buildFormName is written. From 4.0 on it always
		/// returns true: the template name is preferred, then the point's own build form, then the
		/// build form of its target composed point, and if all fail an empty name is written.
		/// </summary>
		private static bool SearchBuildFormName(DBConnection dbConnection, DbFormControlMeasurePnt msrPnt, SchemaVersion schemaVersion, ref string buildFormName)
		{
			if (schemaVersion >= SchemaVersion.Version400)
			{
				// まずはビルドフォームテンプレートを見る
				DbBuildFormTemplate bft = null;
				// A TemplateID of 0 skips the template lookup.
				if (msrPnt.TemplateID != 0)	// テンプレートIDが設定されているか？
				{
					bft = DbBuildFormTemplate.SearchDB(dbConnection, msrPnt.TemplateID);	// テンプレートを検索する
				}

				// テンプレートが見つかったか？
				if (bft != null)
				{
					buildFormName = bft.Name;
					return true;
				}

				// テンプレートが見つからなければ、ビルドフォームを探す
				DbBuildForm bf = null;
				if (msrPnt.BuildFormID != null)	// ビルドフォームIDがヌルでないか？
				{
					bf = DbBuildForm.SearchDB(dbConnection, msrPnt.BuildFormID.Value);	// ビルドフォームを検索する
				}

				// 取れなかったら、ターゲットポイントから、データを持ってくる
				if (bf == null)
				{
					DbComposedPnt cp = SearchComposedPnt(dbConnection, msrPnt.TargetPointID);
					if (cp != null)	// 複合座標点が取得できたとき
					{
						bf = DbBuildForm.SearchDB(dbConnection, cp.BuildFormID);
					}
				}

				if (bf != null)
				{
					buildFormName = bf.Name;
					return true;
				}
				else
				{
					buildFormName = string.Empty;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// TS points use the TS target type, and import points only when their target type is set.
		/// GPS points give an empty string, so prismMethod is omitted.
		/// </summary>
		private static string GetMeasureTarget(DbTSRawData tsRaw, DbImpRawData impRaw)
		{
			if (tsRaw != null)
			{
				return XmlWriteHelper.GetMeasureTarget(tsRaw.TargetType);
			}
			else if (impRaw != null)
			{
				if (impRaw.TargetType != null)
				{
					return XmlWriteHelper.GetMeasureTarget(impRaw.TargetType.Value);
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// A StationID of 0 on the raw record is treated as no station.
		/// </summary>
		private static DbStation FindStation(IDbRawBaseProp raw, List<DbStation> stList, ref string stationName)
		{
			if (raw != null && raw.StationID != 0 && stList != null)
			{
				DbStation ret = stList.Find(delegate(DbStation station) { return (station.StationID == raw.StationID); });
				if (ret != null)
				{
					stationName = "Stn" + ret.StationID.ToString(); // SurveySetsのnameを返す（Stn + ステーションID）
					return ret;
				}
			}

			return null;
		}
		/// <summary>
		/// The list is created on first use through the ref parameter, and a station already
		/// present by ID is not added twice.
		/// </summary>
		private static bool AddListStation(DbStation st, ref List<DbStation> surveySetsList)
		{
			if (st != null)
			{
				if (surveySetsList == null)
				{
					surveySetsList = new List<DbStation>();
				}
				// 登録されていなかったら追加する
				if (surveySetsList.Find(delegate(DbStation station) { return (station.StationID == st.StationID); }) == null)
				{
					surveySetsList.Add(st);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// 座標値コードから座標値情報を取得する
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="coordID">座標値ID</param>
		/// <returns>座標値情報を返す</returns>
		private static Coordinate? SearchCoord(DBConnection dbConnection, int? coordID)
		{
			// Returns the coordinate only when the record exists and N, E and Z are all set; a
			// partial coordinate gives null, so no text is written.
			if (dbConnection != null && coordID != null)
			{
				DbCoordinate dbCoord = DbCoordinate.SearchDB(dbConnection, coordID.Value);
				if (dbCoord != null)
				{
					if (dbCoord.CoordValue.N != null && dbCoord.CoordValue.E != null && dbCoord.CoordValue.Z != null)
					{
						return dbCoord.CoordValue;
					}
				}
			}
			return null;
		}


		// マスターXML用

		/// <summary>
		/// XMLマスター用の管理点情報を抽出し、XmlWriterへ出力する.
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <param name="writer">XmlWriterのインスタンス</param>
		/// <remarks>
		/// <para>更新内容</para>
		/// <List type="variable">
		/// <item><term>Pnt</term></item>
		/// </List>
		/// </remarks>
		public static void ExportPnt(DBConnection dbConnection, XmlWriter writer, string nsTSF)
		{
			// Writes one Pnt element per reference point from the thinned list, with the
			// coordinate as text content when it is complete.
			List<DbXSectionRefPnt> refpntList = SeachXSectionRefPntList(dbConnection);
			if (refpntList != null)
			{
				foreach (DbXSectionRefPnt refpnt in refpntList)
				{
					// マスターXMLの出力
					writer.WriteStartElement("Pnt", nsTSF);
					if (!string.IsNullOrEmpty(refpnt.GroupName))
					{
						writer.WriteAttributeString("group", refpnt.GroupName);
					}
					writer.WriteAttributeString("pntName", refpnt.PointCtrl.PointName);
					// timeStamp is written only when the time of day is not exactly midnight:
					// 00:00:00.000 is treated as having no time, while 00:00:01 is written.
					if (refpnt.MsrDate.Hour != 0 || refpnt.MsrDate.Minute != 0
							|| refpnt.MsrDate.Second != 0 || refpnt.MsrDate.Millisecond != 0)
					{
						writer.WriteAttributeString("timeStamp", XmlWriteHelper.ToLocalTime(refpnt.MsrDate));
					}
					if (!string.IsNullOrEmpty(refpnt.Note))
					{
						writer.WriteAttributeString("desc", refpnt.Note);
					}

					// 座標値
					Coordinate? coord = SearchCoord(dbConnection, refpnt.CoordID);
					if (coord != null)
					{
						writer.WriteString(XmlWriteHelper.ToString(coord.Value));
					}

					writer.WriteEndElement();
				}
			}
		}

		/// <summary>
		/// XセクションのRefPntのリストを取得する
		/// </summary>
		/// <param name="dbConnection">DBコネクションのインスタンス</param>
		/// <returns>XセクションのRefPntのリスト</returns>
		private static List<DbXSectionRefPnt> SeachXSectionRefPntList(DBConnection dbConnection)
		{
			// Loads every reference point. Then, for each index in turn, it removes the first
			// other entry with the same point name and a different ID, so each pass drops at most
			// one same-named entry from the list it is iterating over.
			List<DbXSectionRefPnt> lstRefPnt = DbXSectionRefPnt.SearchDB(dbConnection, null);	// 全件検索
			if (lstRefPnt != null)
			{
				for (int i = 0; i < lstRefPnt.Count; i++)
				{
					DbXSectionRefPnt refPnt = lstRefPnt[i];
					DbXSectionRefPnt found = lstRefPnt.Find(delegate(DbXSectionRefPnt pnt) { return (pnt.PointCtrl.PointName == refPnt.PointCtrl.PointName &&
																									 pnt.XSectionRefPntID != refPnt.XSectionRefPntID); });
					if (found != null)
					{
						lstRefPnt.Remove(found); // 同名の重複データを削除する
					}
				}
			}

			return lstRefPnt;
		}
	}
}
