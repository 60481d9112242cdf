/*
 * Wraps the speed resolution in a named preset: selecting a preset asks a caller-supplied delegate
 * for a frequency and vertical speed pair and applies it. Both values go through the base class
 * setters, so they are checked against the limits left by the parameterless ResolutionSpeed
 * constructor, frequency 0 to 100 and vertical speed 0 to 100. Equals first requires a matching
 * resolution type and preset, then compares the speeds.
 */
using System;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Scanner;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Scanner
{
    public class ResolutionPresetSpeed : ResolutionSpeed, IResolutionPreset
    {
        #region Variables
        private IEnumerable<PresetType> _listSupportedPresetTypes;
        private IEnumerable<int> _listSupportedSubLevels;
        private PresetType _presetType;
        private int _subLevel;
        private Func<PresetType, Tuple<double, double>> _getPresetSpeed;
        #endregion

        #region Constructor
        public ResolutionPresetSpeed(PresetType presetType, IEnumerable<PresetType> supportedPresets, Func<PresetType, Tuple<double, double>> getPresetSpeed)
        {
            _listSupportedPresetTypes = supportedPresets;
            _listSupportedSubLevels = new[] { 0 };
            // Assigned before PresetType because its setter invokes this delegate.
            _getPresetSpeed = getPresetSpeed;
            PresetType = presetType;
            SubLevel = 0;
        }
        #endregion

        public override ResolutionType ResolutionType
        {
            get { return ResolutionType.SpeedPreset; }
        }

        public IEnumerable<PresetType> ListSupportedPresetTypes
        {
            get { return _listSupportedPresetTypes; }
        }

        public PresetType PresetType
        {
            get { return _presetType; }
            set
            {
                var presettime = _getPresetSpeed(value);
                // Item1 is the frequency and Item2 the vertical speed; a value out of range, for
                // example a frequency of 150, throws ArgumentOutOfRangeException before
                // _presetType is stored.
                Frequency = presettime.Item1;
                VerticalSpeed = presettime.Item2;
                _presetType = value;
            }
        }

        public IEnumerable<int> ListSupportedSubLevel
        {
            get { return _listSupportedSubLevels; }
        }

        public int SubLevel
        {
            get { return _subLevel; }
            set { _subLevel = value; }
        }

        public bool Equals(IScanResolution other)
        {
            if (other != null && other.ResolutionType == ResolutionType)
                if ((other is IResolutionPreset) && ((IResolutionPreset)other).PresetType == PresetType)
                    return base.Equals(other);
            return false;
        }
    }
}
