using System;
using System.Collections.Generic;

namespace RALRAREX.Common
{
    /// <summary>
    /// Used by SNAPShotBus.  Holds the initial SV values for the partial handler
    /// so that if the current values get messed with, they can be put back to the
    /// original SV's that the object was saved in.
    /// </summary>
    class InitialValues // I decided it should not be public because no public methods use an InitialValues object...
    {
        /// <summary>
        /// Starts with no registered objects; every getter then returns 0 until AddObject has been
        /// called.
        /// </summary>
        public InitialValues()
        {
        }

        // Used by SnapShotBus.
        public bool AddObject(uint objAddress)
        {
            bool bSuccess = false;
            bool bFoundObj = false;

            // This is a linear scan by address, so registering n objects costs O(n²) comparisons
            // in total.
            foreach (Object obj in _Objects.Values)
            {
                if (obj.Address == objAddress)
                {
                    bFoundObj = true;
                    break;
                }
            }

            if (!bFoundObj)
            {
                Object newObject = new Object(objAddress);
                // Keys stay contiguous from 0 only because nothing outside AddObjectSV removes
                // entries, and that method puts an entry back under the same key.
                _Objects.Add((uint)_Objects.Count, newObject);
                bSuccess = true;
            }
            return (bSuccess);
        }
        /// <summary>
        /// Records one SV value for an object that AddObject has already registered. For an
        /// unregistered address it returns false and stores nothing.
        /// </summary>
        public bool AddObjectSV(uint objAddress, uint svId, long val)
        {
            bool bSuccess = false;
            bool bFoundObj = false;
            Object obj = null;
            uint objIndex = 0;

            foreach (Object o in _Objects.Values)
            {
                if (o.Address == objAddress)
                {
                    obj = new Object(o);
                    bFoundObj = true;
                    break;
                }
                // The position counted here is used as the dictionary key when the entry is
                // replaced below.
                objIndex++;
            }

            if (bFoundObj)
            {
                obj.AddSV(svId, val);
                // Remove then Add under the same index keeps the index that restore callers use
                // with GetObjectAddress and GetSvCount.
                bSuccess = _Objects.Remove(objIndex);
                if (bSuccess)
                {
                    _Objects.Add(objIndex, obj);
                }
            }
            return (bSuccess);
        }
        
        // The following functions are used by SnapShotBus when Restoring.  
        // First call GetObjectCount to find out how many objects were registered.
        // Then call GetSvCount(objectIndex) for each object.  For each object, call     
        // GetObjectAddress to get its address, then call GetSvInformation for each
        // SV to get the SV's ID and the value currently stored in the SV.
        public uint GetObjectAddress(uint objectIndex)
        {
            // An unknown index yields address 0 rather than throwing.
            uint objectAddress = 0;

            if (_Objects.ContainsKey(objectIndex))
            {
                objectAddress = _Objects[objectIndex].Address;
            }
            return (objectAddress);
        }
        public int GetObjectCount()
        {
            return(_Objects.Count);
        }
        public uint GetSvCount(uint objectIndex)
        {
            // An unknown index reports zero SVs, so a restore loop over it does nothing.
            uint uiCount = 0;

            if (_Objects.ContainsKey(objectIndex))
            {
                uiCount = _Objects[objectIndex].SvCount;
            }
            return (uiCount);
        }
        public void GetSvInformation(uint objectIndex, uint svIndex, out uint svId, out long value)
        {
            // The out values are zeroed first so they are defined even when the index is unknown.
            svId = 0;
            value = 0;

            if (_Objects.ContainsKey(objectIndex))
            {
                _Objects[objectIndex].GetSvInformation(svIndex, out svId, out value);
            }
        }

        /// <summary>
        /// The key is the registration order (0..Count-1), not the object address.
        /// </summary>
        private Dictionary<uint, Object> _Objects = new Dictionary<uint, Object>();  // 'the dictionary name of objects' (that we'll be taking snapshots of)	
  }
}
