/*
 * Extends the angular resolution with a named preset whose bounds and interval come from a lookup
 * delegate supplied by the caller. Choosing a preset calls the delegate, takes element 0 as the
 * minimum and element 1 as both the maximum and the current interval, then records the preset.
 * Equals also requires the same resolution type and preset before comparing intervals.
 */
using System;
using System.Collections.Generic;
using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces.Scanner;

namespace Brimeto.Ssi.DriverCommon.Interfaces.Scanner
{
    public class ResolutionPresetAngular : ResolutionAngular, IResolutionPreset
    {
        #region Variables
        private IEnumerable<PresetType> _listSupportedPresetTypes;
        private IEnumerable<int> _listSupportedSubLevels;
        private PresetType _presetType;
        private int _subLevel;
        private Func<PresetType, SphericalAngles[]> _getPresetAngular;
        #endregion

        #region Constructor
        public ResolutionPresetAngular(PresetType presetType, IEnumerable<PresetType> suppportedPresets, Func<PresetType, SphericalAngles[]> getPresetAngular)
        {
            _listSupportedPresetTypes = suppportedPresets;
            // Only sub-level 1 is listed, though the SubLevel setter accepts any value.
            _listSupportedSubLevels = new[] { 1 };
            SubLevel = 1;
            // Must be assigned before PresetType, whose setter calls it; the reverse order would
            // throw a NullReferenceException.
            _getPresetAngular = getPresetAngular;
            PresetType = presetType;
        }
        #endregion

        public override ResolutionType ResolutionType
        {
            get { return ResolutionType.AngularPreset; }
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
                var presetRes = _getPresetAngular(value);
                // Written straight to the fields, so the IntervalInRadian range check is skipped;
                // an array shorter than two elements throws before _presetType changes.
                _resolution = presetRes[1];
                _resolutionMin = presetRes[0];
                _resolutionMax = presetRes[1];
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
