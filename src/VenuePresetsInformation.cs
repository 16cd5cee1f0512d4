using System;
using System.Collections.Generic;

namespace RALRAREX.Common
{
    /// <summary>
    /// VenuePresetsInformation holds the information for every Preset
    /// in the VenueConfiguration/VenueState CIB
    /// </summary>
    public class VenuePresetsInformation
    {
        // A Dictionary of all VenuePresetInfo objects, keyed on the order they were added
        private Dictionary<uint, VenuePresetInfo> _VenuePresetsInfo;

        /// <summary>
        /// Constructor
        /// </summary>
        public VenuePresetsInformation()
        {
            // Keys are insertion positions 0, 1, 2 and so on; the PresetID is a separate field
            // inside each entry.
            _VenuePresetsInfo = new Dictionary<uint, VenuePresetInfo>();
        }

        /// <summary>
        /// Add a Preset to the CIB PreseFileUploadView
        /// </summary>
        /// <param name="id"></param>
        /// <param name="configIndex"></param>
        /// <param name="useConfigIndex"></param>
        public void AddVenuePreset(uint id, uint configIndex, bool useConfigIndex)
        {
            // A PresetID that is already present is ignored, and the first configIndex stays.
            bool alreadyInList = false;

            // First check, to see if there is already an entry for this id
            foreach (VenuePresetInfo vpi in _VenuePresetsInfo.Values)
            {
                if (vpi.PresetID == id)
                {
                    alreadyInList = true;
                    break;
                }
            }

            // Add a new entry
            if (!alreadyInList)
            {
                VenuePresetInfo vpi = new VenuePresetInfo(id, configIndex);
                // The key is the current count, so with three entries the next key is 3. The Add
                // methods below remove an entry and put it back under the same key, so keys stay 0
                // to n-1.
                _VenuePresetsInfo.Add((uint)_VenuePresetsInfo.Count, vpi);
            }
        }

        /// <summary>
        /// Add A Preset Scene for the CIB
        /// </summary>
        /// <param name="presetId"></param>
        /// <param name="sceneIndex"></param>
        public void AddScene(uint presetId, uint sceneIndex)
        {
            bool objExists = false;
            bool success = false;
            uint index = 0;
            VenuePresetInfo vpi = null;

            // index counts the entries passed before the match and is then used as that entry's
            // key. This relies on Values enumerating the entries in key order 0 to n-1.
            foreach (VenuePresetInfo venpi in _VenuePresetsInfo.Values)
            {
                if (venpi.PresetID == presetId)
                {
                    // This is a really dumb way of doing boost like shared_ptr, I know!
                    vpi = new VenuePresetInfo(venpi);
                    objExists = true;
                    break;
                }
                index++;
            }

            // If this PresetID exists, and the scene was not already added,
            if (objExists)
            {
               // The copy shares _Scenes and _InitialValues with the stored entry, so this call
               // already changes the stored data. The remove and add that follow only replace the
               // wrapper object.
               success = vpi.AddScene(sceneIndex);

                // remove old entry
                if (success)
                    success = _VenuePresetsInfo.Remove(index);

                // add new one
                if (success)
                    _VenuePresetsInfo.Add(index, vpi);
            }
        }

        /// <summary>
        /// Add a Preset Initial Values Object for the CIB
        /// </summary>
        /// <param name="presetId"></param>
        /// <param name="objAddress"></param>
        public void AddInitialValueObject(uint presetId, uint objAddress)
        {
            bool success = false;
            bool objExists = false;
            uint index = 0;
            VenuePresetInfo vpi = null;

            foreach (VenuePresetInfo venpi in _VenuePresetsInfo.Values)
            {
                if (venpi.PresetID == presetId)
                {
                    vpi = new VenuePresetInfo(venpi);
                    objExists = true;
                    break;
                }
                index++;
            }

            // If this PresetID exists, and the scene was not already added,
            if (objExists)
            {
                // The copy shares _InitialValues with the stored entry, so the object is added to
                // the stored data by this call.
                success = vpi.AddInitialValueObject(objAddress);

                // remove old entry
                if (success)
                    success = _VenuePresetsInfo.Remove(index);

                // add new one
                if (success)
                    _VenuePresetsInfo.Add(index, vpi);
            }
        }

        /// <summary>
        /// Add a Preset Initial Values Object SV Value
        /// </summary>
        /// <param name="presetId"></param>
        /// <param name="objAddress"></param>
        /// <param name="svId"></param>
        /// <param name="val"></param>
        public void AddInitialValueObjectSV(uint presetId, uint objAddress, uint svId, Int64 val)
        {
            bool success = false;
            bool objExists = false;
            uint index = 0;
            VenuePresetInfo vpi = null;

            foreach (VenuePresetInfo venpi in _VenuePresetsInfo.Values)
            {
                if (venpi.PresetID == presetId)
                {
                    vpi = new VenuePresetInfo(venpi);
                    objExists = true;
                    break;
                }
                index++;
            }

            // If this PresetID exists, and the scene was not already added,
            if (objExists)
            {
                // This returns false until AddInitialValueObject has created the initial values
                // for this preset, so that call must come first.
                success = vpi.AddInitialValueObjectSV(objAddress, svId, val);

                // remove old entry
                if (success)
                    success = _VenuePresetsInfo.Remove(index);

                // add new one
                if (success)
                    _VenuePresetsInfo.Add(index, vpi);
            }
        }

        /// <summary>
        /// Get the ConfigIndex for the requested Preset
        /// </summary>
        /// <param name="id">PresetID</param>
        /// <returns></returns>
        public uint GetConfigIndex(uint id)
        {
            // An unknown id returns 0, the same as a real config index of 0.
            uint configIndex = 0;

            foreach(VenuePresetInfo vpi in _VenuePresetsInfo.Values)
            {
                if (vpi.PresetID == id)
                {
                    configIndex = vpi.ConfigIndex;
                    break;
                }
            }

            return configIndex;
        }

        /// <summary>
        /// Get the number of VenuePresetsInformation objects
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
            return _VenuePresetsInfo.Count;
        }

        /// <summary>
        /// Get the number of InitialValues objects for a requested Preset
        /// </summary>
        /// <param name="presetIndex"></param>
        /// <returns></returns>
        public int GetInitialValuesObjectCount(uint presetIndex)
        {
            // presetIndex is compared with PresetID, not with the dictionary key. An unknown
            // preset gives 0.
            int count = 0;

            foreach (VenuePresetInfo vpi in _VenuePresetsInfo.Values)
            {
                if (vpi.PresetID == presetIndex)
                {
                    count = vpi.GetInitialValuesObjectCount();
                    break;
                }
            }

            return count;
        }

        /// <summary>
        /// Get the Address of a Initial Values Object
        /// </summary>
        /// <param name="presetIndex"></param>
        /// <param name="objectIndex"></param>
        /// <returns></returns>
        public uint GetObjectAddress(uint presetIndex, uint objectIndex)
        {
            // An unknown preset returns 0.
            uint index = 0;

            foreach (VenuePresetInfo vpi in _VenuePresetsInfo.Values)
            {
                if (vpi.PresetID == presetIndex)
                {
                    index = vpi.GetObjectAddress(objectIndex);
                    break;
                }
            }

            return index;
        }

        /// <summary>
        /// Get a VenuePresetInfo object given an Index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public VenuePresetInfo GetPreset(uint index)
        {
            // Returns null when no entry has this PresetID. The copy shares scenes and initial
            // values with the stored entry, so changes made through it reach the stored data.
            VenuePresetInfo vpi = null;

            foreach (VenuePresetInfo venpi in _VenuePresetsInfo.Values)
            {
                if (venpi.PresetID == index)
                {
                    vpi = new VenuePresetInfo(venpi);
                    break;
                }
            }

            return vpi;
        }

        /// <summary>
        /// Get the Preset Scene
        /// </summary>
        /// <param name="presetId"></param>
        /// <returns></returns>
        public ushort GetSceneIndex(uint presetId)
        {
            // Returns 0 for an unknown preset and for a preset with no scenes.
            ushort sceneIndex = 0;
            foreach (VenuePresetInfo venpi in _VenuePresetsInfo.Values)
            {
                if (venpi.PresetID == presetId)
                {
                    sceneIndex = venpi.GetSceneIndex();
                    break;
                }
            }

            return sceneIndex;
        }

        /// <summary>
        /// Get the Number of SVs for a Preset
        /// </summary>
        /// <param name="presetIndex"></param>
        /// <param name="objectIndex"></param>
        /// <returns></returns>
        public uint GetSvCount(uint presetIndex, uint objectIndex)
        {
            uint svCount = 0;
            // This loop does not stop at the first match. AddVenuePreset keeps PresetIDs unique,
            // so at most one entry matches.
            foreach (VenuePresetInfo vpi in _VenuePresetsInfo.Values)
            {
                if (vpi.PresetID == presetIndex)
                {
                    svCount = vpi.GetSvCount(objectIndex);
                }
            }

            return svCount;
        }

        /// <summary>
        /// Get the SV Id and Value for a Preset
        /// </summary>
        /// <param name="presetId"></param>
        /// <param name="objectIndex"></param>
        /// <param name="svIndex"></param>
        /// <param name="svId"></param>
        /// <param name="value"></param>
        public void GetSvInformation(uint presetId, uint objectIndex, uint svIndex,
            out uint svId, out Int64 value)
        {
            // Both outputs stay 0 when no preset matches.
            svId = 0;
            value = 0;
            foreach (VenuePresetInfo vpi in _VenuePresetsInfo.Values)
            {
                if (vpi.PresetID == presetId)
                {
                    vpi.GetSvInformation(objectIndex, svIndex, out svId, out value);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// VenuePresetInfo holds the information for a Preset
    /// </summary>
    public class VenuePresetInfo
    {
        // presets private vars
        private uint _ConfigIndex;
        private uint _PresetID;

        /// <summary>
        /// Keys are insertion positions 0, 1, 2 and so on; values are scene indexes. A duplicate
        /// scene index is refused.
        /// </summary>
        private Dictionary<uint, uint> _Scenes = new Dictionary<uint, uint>();
        /// <summary>
        /// Null until the first AddInitialValueObject call creates it.
        /// </summary>
        private InitialValues _InitialValues;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="presetId"></param>
        /// <param name="configIndex"></param>
        public VenuePresetInfo(uint presetId, uint configIndex)
        {
            this._PresetID = presetId;
            this._ConfigIndex = configIndex;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="newVpi"></param>
        public VenuePresetInfo(VenuePresetInfo newVpi)
        {
            // A shallow copy: the scene dictionary and the initial values are the same objects as
            // in newVpi.
            this._ConfigIndex = newVpi._ConfigIndex;
            this._InitialValues = newVpi._InitialValues;
            this._PresetID = newVpi._PresetID;
            this._Scenes = newVpi._Scenes;
        }

        /// <summary>
        /// get/set the private vars
        /// </summary>
        public uint ConfigIndex
        {
            get { return _ConfigIndex; }
        }
        public uint PresetID
        {
            get { return _PresetID; }
        }

        /// <summary>
        /// Add A scene to the Preset
        /// </summary>
        /// <param name="sceneIndex"></param>
        /// <returns></returns>
        public bool AddScene(uint sceneIndex)
        {
            bool success = false;
            bool sceneAdded = false;

            // First check to see if the scene is already in the Scenes vector
            foreach (uint scene in _Scenes.Values)
            {
                if (scene == sceneIndex)
                    sceneAdded = true;
            }

            if (!sceneAdded)
            {
                // Using the count as the key keeps the keys 0 to n-1, so key 0 always holds the
                // first scene added.
                _Scenes.Add((uint)_Scenes.Count, sceneIndex);
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Add an InitialValues Object to the Preset
        /// </summary>
        /// <param name="objAddress"></param>
        /// <returns></returns>
        public bool AddInitialValueObject(uint objAddress)
        {
            bool success = false;

            // Created on first use, so a preset only gets initial values once an object is added.
            if (_InitialValues == null)
                _InitialValues = new InitialValues();

            success = _InitialValues.AddObject(objAddress);

            return success;
        }

        /// <summary>
        /// Add a SV to the Object associated with the Preset
        /// </summary>
        /// <param name="objAddress"></param>
        /// <param name="svId"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public bool AddInitialValueObjectSV(uint objAddress, uint svId, Int64 val)
        {
            bool success = false;

            // Without initial values the SV is not stored and false is returned.
            if (_InitialValues != null)
            {
                success = _InitialValues.AddObjectSV(objAddress, svId, val);
            }

            return success;
        }

        /// <summary>
        /// Get the Config Index
        /// </summary>
        /// <returns></returns>
        public uint GetConfigIndex()
        {
            return _ConfigIndex;
        }

        /// <summary>
        /// Get the Number of InitialValue Objects for the Preset
        /// </summary>
        /// <returns></returns>
        public int GetInitialValuesObjectCount()
        {
            int count = 0;
            // A preset with no initial values reports 0 objects.
            if (_InitialValues != null)
                count = _InitialValues.GetObjectCount();

            return count;
        }

        /// <summary>
        /// Get the Preset Object Address
        /// </summary>
        /// <param name="objectIndex"></param>
        /// <returns></returns>
        public uint GetObjectAddress(uint objectIndex)
        {
            // Requires AddInitialValueObject to have run for this preset; _InitialValues is null
            // before that.
            return (_InitialValues.GetObjectAddress(objectIndex));
        }

        /// <summary>
        /// Get the Preset Scene Index 
        /// </summary>
        /// <returns></returns>
        public ushort GetSceneIndex()
        {
            // Only the first scene, at key 0, is reported. The cast to ushort keeps the low 16
            // bits, so a scene index of 70000 reads back as 4464.
            ushort sceneIndex = 0;

            // Assume there is only one Scene for now
            if (_Scenes.Count > 0)
                sceneIndex = (ushort)_Scenes[0];

            return sceneIndex;
        }

        /// <summary>
        /// Get the SV count for the Preset
        /// </summary>
        /// <param name="objectIndex"></param>
        /// <returns></returns>
        public uint GetSvCount(uint objectIndex)
        {
            uint count = 0;

            // A preset with no initial values reports 0 SVs.
            if (_InitialValues != null)
                count = _InitialValues.GetSvCount(objectIndex);

            return count;
        }

        /// <summary>
        /// Get the SV Id and Value for an Object
        /// </summary>
        /// <param name="objectIndex"></param>
        /// <param name="svIndex"></param>
        /// <param name="svId"></param>
        /// <param name="value"></param>
        public void GetSvInformation(uint objectIndex, uint svIndex, out uint svId, out Int64 value)
        {
            svId = 0;
            value = 0;
            // Requires AddInitialValueObject to have run for this preset; _InitialValues is null
            // before that.
            _InitialValues.GetSvInformation(objectIndex, svIndex, out svId, out value);
        }
    }

}
