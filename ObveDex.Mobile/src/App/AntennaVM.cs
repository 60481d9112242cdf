/*
 * Describes one GNSS antenna by id, display name, offset distance and a code, backed by a fixed
 * static table of four entries. The public constructor chooses an id and copies the matching table
 * entry. It prefers the antenna id reported by a connected GNSSControl over its argument. When no
 * entry matches, the properties keep their defaults. All properties have private setters, so only
 * the constructors fill them.
 */
using ObveDex.Mobile.Common;
using ObveDex.Mobile.Communications;
using System.Collections.Generic;

namespace ObveDex.Mobile.App
{
    public class AntennaVM
    {
        public AntennaVM()
        {
            AntennaId = (Antenna_ID)0;
            AntennaName = string.Empty;
            AntennaOffset = 0.0;
            AntennaCode = string.Empty;
        }

        /// <summary>
        /// Example: antennaID SP85 with no control finds 662 and copies name SP85, offset 0.0846
        /// and code CV. An id absent from the table leaves AntennaId at 0 (None) and both strings
        /// null.
        /// </summary>
        public AntennaVM(Antenna_ID antennaID, GNSSControl gnsscontrol = null)
        {
            Antenna_ID id;
            if (gnsscontrol != null)
            {
                id = (Antenna_ID)gnsscontrol.InstInformation.AntennaID;
            }
            else
            {
                id = antennaID;
            }
            var findResult = InternalAntennas.Find(input => input.AntennaId == id);
            if (findResult != null)
            {
                AntennaId = findResult.AntennaId;
                AntennaName = findResult.AntennaName;
                AntennaOffset = findResult.AntennaOffset;
                AntennaCode = findResult.AntennaCode;
            }
        }

        private AntennaVM(Antenna_ID antennaID, string antennaName, Distance offset, string antennaCode)
        {
            AntennaId = antennaID;
            AntennaName = antennaName;
            AntennaOffset = offset;
            AntennaCode = antennaCode;
        }

        /// <summary>
        /// This is the lookup table that Find searches by id. Each id appears once, so a match is
        /// unique.
        /// </summary>
        private static readonly AntennaVM[] m_InternalAntennas = new AntennaVM[]
        {
            new AntennaVM(Antenna_ID.SP80, "SP80", 0.0846,"CV"),
            new AntennaVM(Antenna_ID.SP85, "SP85", 0.0846,"CV"),
            new AntennaVM(Antenna_ID.R12i, "Brimeto R12i", 0.1293,"KI"),
            new AntennaVM(Antenna_ID.Mock, "Mock", 0.0,""),
        };

        /// <summary>
        /// A new list is built on each get, so callers can add or remove items without altering the
        /// static table. The AntennaVM entries themselves are shared.
        /// </summary>
        public List<AntennaVM> InternalAntennas
        {
            get
            {
                var addedList = new List<AntennaVM>();
                foreach (var item in m_InternalAntennas)
                {
                    addedList.Add(item);
                }

                return addedList;
            }
        }

        /// <summary>
        /// The member values matter because ids read from the instrument are cast straight to this
        /// enum. A number with no member still casts but finds no table entry.
        /// </summary>
        public enum Antenna_ID
        {
            /// <summary>
            /// SP80
            /// </summary>
            SP80 = 468,
            /// <summary>
            /// SP85
            /// </summary>
            SP85 = 662,
            /// <summary>
            /// For System 12 rover,Brimeto R12i
            /// </summary>
            R12i = 610,
            /// <summary>
            /// None is what the default constructor sets, and it has no entry in the table.
            /// </summary>
            None = 0,
            /// <summary>
            /// The built-in antenna of the SDK's simulated receiver (Comm settings > Mock)
            /// </summary>
            Mock = 90,
        }

        public Antenna_ID AntennaId
        {
            get;
            private set;
        }

        public string AntennaName
        {
            get;
            private set;
        }

        public Distance AntennaOffset
        {
            get;
            private set;
        }
        /// <summary>
        /// データコードを登録するための値
        /// </summary>
        public string AntennaCode
        {
            get;
            private set;
        }
    }
}
