/*
 * Keeps a four-level tree: named scene groups, the scenes in each group, objects identified by a
 * uint address in each scene, and id/value pairs in each object. The Add methods find their target
 * by name or address. The Get methods take zero-based positions. Each level stores its children in
 * a Dictionary keyed by insertion position, so the keys run from 0 to Count-1. An Add method scans
 * those keys in order for a match and, if there is none, adds the new entry under key Count.
 * Adding under a group, scene or object that does not exist does nothing, so a parent must be
 * added before its children. Reading a position that does not exist returns zero or an empty
 * string.
 */
using System;
using System.Collections.Generic;

namespace RALRAREX.Common
{
    /// <summary>
    /// This is the top of the tree. Each method passes the call down to the SceneGroup that matches
    /// by name or position.
    /// </summary>
    public class SceneInformation
    {
        // store scene groups, scenes, objects, and sv's that need to be updated
        private Dictionary<uint, SceneGroup> _SceneGroups = new Dictionary<uint, SceneGroup>();

        #region Constructors
        public SceneInformation()
        {
        }
        /// <summary>
        /// This constructor shares the other instance's dictionary instead of copying it. Groups
        /// added or cleared through either instance therefore show in both.
        /// </summary>
        public SceneInformation(SceneInformation si)
        {
            _SceneGroups = si._SceneGroups;
        }
        #endregion //Constructors
        #region Properties

        public int SceneGroupCount { get { return _SceneGroups.Count; } }

        #endregion //Properties

        #region Methods
        /// <summary>Adds a scene group if it is not already there</summary>
        /// <param name="sceneGroup">scene group name</param>
        public void AddSceneGroup(string sceneGroup)
        {
            // see if scene group already there
            bool found = false;
            // If the loop ends without a match, i is left at the first free key. For example, with
            // groups at keys 0 and 1 and a new name, i reaches 2 and the group is added under key
            // 2.
            ushort i = 0;
            for (i = 0; i < _SceneGroups.Count; ++i)
            {
                // The == operator on strings is an ordinal, case-sensitive comparison, so names
                // that differ only in case become separate groups.
                if (_SceneGroups[i].Name == sceneGroup)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                _SceneGroups.Add(i, new SceneGroup(sceneGroup));
            }
        }
        /// <summary>
        /// Does nothing when the named group has not been added yet. The scene keeps the sceneIndex
        /// passed here, but the group keys the scene by its position.
        /// </summary>
        public void AddScene(string sceneGroup, uint sceneIndex, string sceneName)
        {
            for (ushort i = 0; i < _SceneGroups.Count; ++i)
            {
                if (_SceneGroups[i].Name == sceneGroup)
                {
                    _SceneGroups[i].AddScene(sceneIndex, sceneName);
                    break;
                }
            }
        }
        /// <summary>
        /// Objects are matched by address only within the named scene of the named group.
        /// </summary>
        public void AddObject(string sceneGroup, string scene, uint objectAddress)
        {
            for (ushort i = 0; i < _SceneGroups.Count; ++i)
            {
                if (_SceneGroups[i].Name == sceneGroup)
                {
                    _SceneGroups[i].AddObject(scene, objectAddress);
                    break;
                }
            }
        }
        /// <summary>
        /// Reaches the object through the group name, the scene name and the address. If any of the
        /// three is missing, nothing is stored.
        /// </summary>
        public void AddSV(string sceneGroup, string scene, uint objectAddress,
            uint svId, long value)
        {
            for (ushort i = 0; i < _SceneGroups.Count; ++i)
            {
                if (_SceneGroups[i].Name == sceneGroup)
                {
                    _SceneGroups[i].AddSV(scene, objectAddress, svId, value);
                    break;
                }
            }
        }
        /// <summary>
        /// Removes every group, and with them every scene, object and value. Because the dictionary
        /// is shared, an instance made with the copy constructor is cleared as well.
        /// </summary>
        public void Clear()
        {
            _SceneGroups.Clear();
        }
        /// <summary>
        /// The index is a position in insertion order, not the sceneIndex passed to AddScene. An
        /// unknown position gives an empty string.
        /// </summary>
        public string GetSceneGroupName(uint index)
        {
            string s = "";
            if (_SceneGroups.ContainsKey(index))
                s = _SceneGroups[index].Name;
            return s;
        }
        public string GetSceneName(uint sceneGroupIndex, uint sceneIndex)
        {
            string s = "";
            if (_SceneGroups.ContainsKey(sceneGroupIndex))
                s = _SceneGroups[sceneGroupIndex].GetSceneName(sceneIndex);
            return s;
        }
        public uint GetSceneCount(uint sceneGroupIndex)
        {
            uint c = 0;
            if (_SceneGroups.ContainsKey(sceneGroupIndex))
                c = _SceneGroups[sceneGroupIndex].SceneCount;
            return c;
        }
        /// <summary>
        /// Maps a scene's position to the sceneIndex it was added with. For example, scenes added
        /// with indexes 7 and 3 sit at positions 0 and 1, so a sceneIndex argument of 1 returns 3.
        /// The return value of 0 for a missing entry is the same as for a scene added with index 0.
        /// </summary>
        public uint GetSceneIndex(uint sceneGroupIndex, uint sceneIndex)
        {
            uint s = 0;
            if (_SceneGroups.ContainsKey(sceneGroupIndex))
                s = _SceneGroups[sceneGroupIndex].GetSceneIndex(sceneIndex);
            return s;
        }
        public uint GetObjectCount(uint sceneGroupIndex, uint sceneIndex)
        {
            uint c = 0;
            if (_SceneGroups.ContainsKey(sceneGroupIndex))
                c = _SceneGroups[sceneGroupIndex].GetObjectCount(sceneIndex);
            return c;
        }
        public uint GetObjectAddress(uint sceneGroupIndex, uint sceneIndex, uint objectIndex)
        {
            uint a = 0;
            if (_SceneGroups.ContainsKey(sceneGroupIndex))
                a = _SceneGroups[sceneGroupIndex].GetObjectAddress(sceneIndex, objectIndex);
            return a;
        }
        /// <summary>
        /// Both out values are set to zero first, so they are defined even when a position along
        /// the path is missing.
        /// </summary>
        public void GetSvInformation(uint sceneGroupIndex, uint sceneIndex, uint objectIndex,
            uint svIndex, out uint svId, out long value)
        {
            svId = 0;
            value = 0;
            if (_SceneGroups.ContainsKey(sceneGroupIndex))
                _SceneGroups[sceneGroupIndex].GetSvInformation(sceneIndex, objectIndex, svIndex, out svId, out value);
        }
        public uint GetSvCount(uint sceneGroupIndex, uint sceneIndex, uint objectIndex)
        {
            uint c = 0;
            if (_SceneGroups.ContainsKey(sceneGroupIndex))
                c = _SceneGroups[sceneGroupIndex].GetSvCount(sceneIndex, objectIndex);
            return c;
        }
        #endregion //Methods
    }
    #region Private Structures
    /// <summary>
    /// Holds one named group of scenes, keyed by position in the same way as the groups.
    /// </summary>
    internal class SceneGroup
    {
        private string _Name;
        private Dictionary<uint, Scene> _Scenes = new Dictionary<uint, Scene>();

        public SceneGroup(string sceneGroup)
        {
            _Name = sceneGroup;
        }
        public string Name { get { return _Name;} }
        public uint SceneCount { get { return (uint)_Scenes.Count; } }

        /// <summary>
        /// Duplicates are checked by name only. A second scene with the same name but a different
        /// sceneIndex is ignored, and the first index is kept.
        /// </summary>
        public void AddScene(uint sceneIndex, string sceneName)
        {
            // see if scene already there
            bool found = false;
            ushort i = 0;
            for (i = 0; i < _Scenes.Count; ++i)
            {
                if (_Scenes[i].Name == sceneName)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                _Scenes.Add(i, new Scene(sceneIndex, sceneName));
            }
        }
        public void AddObject(string scene, uint objectAddress)
        {
            for (ushort i = 0; i < _Scenes.Count; ++i)
            {
                if (_Scenes[i].Name == scene)
                {
                    _Scenes[i].AddObject(objectAddress);
                    break;
                }
            }

        }
        /// <summary>
        /// This loop does not stop at its first match. AddScene keeps scene names unique, so at
        /// most one scene is updated.
        /// </summary>
        public void AddSV(string scene, uint objectAddress, uint svId, long value)
        {
            for(ushort i=0; i < _Scenes.Count; ++i)
            {
                if (_Scenes[i].Name == scene)
                {
                    _Scenes[i].AddSV(objectAddress, svId, value);
                }
            }
        }
        public string GetSceneName(uint sceneIndex)
        {
            string s = "";
            if (_Scenes.ContainsKey(sceneIndex))
                s = _Scenes[sceneIndex].Name;
            return s;
        }
        public uint GetSceneIndex(uint sceneIndex)
        {
            uint s = 0;
            if (_Scenes.ContainsKey(sceneIndex))
                s = _Scenes[sceneIndex].Index;
            return s;
        }
        public uint GetObjectCount(uint sceneIndex)
        {
            uint c = 0;
            if (_Scenes.ContainsKey(sceneIndex))
                c = _Scenes[sceneIndex].ObjectCount;
            return c;
        }
        public uint GetObjectAddress(uint sceneIndex, uint objectIndex)
        {
            uint a = 0;
            if (_Scenes.ContainsKey(sceneIndex))
                a = _Scenes[sceneIndex].GetObjectAddress(objectIndex);
            return a;
        }
        public void GetSvInformation(uint sceneIndex, uint objectIndex, uint svIndex, 
            out uint svId, out long value)
        {
            svId = 0;
            value = 0;
            if (_Scenes.ContainsKey(sceneIndex))
                _Scenes[sceneIndex].GetSvInformation(objectIndex, svIndex, out svId, out value);
        }
        public uint GetSvCount(uint sceneIndex, uint objectIndex)
        {
            uint c = 0;
            if (_Scenes.ContainsKey(sceneIndex))
                c = _Scenes[sceneIndex].GetSvCount(objectIndex);
            return c;
        }
    }
    /// <summary>
    /// Stores the caller's sceneIndex separately from the position key it has in its group,
    /// together with its objects keyed by position.
    /// </summary>
    internal class Scene
    {
        private uint _Index;
        private string _Name;
        private Dictionary<uint, Object> _Objects = new Dictionary<uint, Object>();

        public Scene(uint sceneIndex, string sceneName)
        {
            _Index = sceneIndex;
            _Name = sceneName;
        }
        public string Name { get { return _Name; } }
        public uint ObjectCount { get { return (uint)_Objects.Count; } }
        public uint Index { get { return _Index; } }
        /// <summary>
        /// Addresses are unique within one scene. The same address in two scenes creates two
        /// separate Object entries.
        /// </summary>
        public void AddObject(uint objectAddress)
        {
            bool found = false;
            ushort i = 0;
            for (i = 0; i < _Objects.Count; ++i)
            {
                if (_Objects[i].Address == objectAddress)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                _Objects.Add(i, new Object(objectAddress));
            }
        
        }
        /// <summary>
        /// Values can only be added to an object already added to this scene with AddObject.
        /// </summary>
        public void AddSV(uint objectAddress, uint svId, long value)
        {
            for (ushort i = 0; i < _Objects.Count; ++i)
            {
                if (_Objects[i].Address == objectAddress)
                {
                    _Objects[i].AddSV(svId, value);
                    break;
                }
            }
        }
        public uint GetObjectAddress(uint objectIndex)
        {
            uint a = 0;
            if (_Objects.ContainsKey(objectIndex))
                a = _Objects[objectIndex].Address;
            return a;
        }
        public void GetSvInformation(uint objectIndex, uint svIndex, out uint svId, out long value)
        {
            svId = 0;
            value = 0;
            if (_Objects.ContainsKey(objectIndex))
                _Objects[objectIndex].GetSvInformation(svIndex, out svId, out value);
        }
        public uint GetSvCount(uint objectIndex)
        {
            uint c = 0;
            if (_Objects.ContainsKey(objectIndex))
                c = _Objects[objectIndex].SvCount;
            return c;
        }
    }
    /// <summary>
    /// Inside this namespace the name Object resolves to this class rather than System.Object, even
    /// with using System.
    /// </summary>
    internal class Object
    {
        private uint _Address;
        private Dictionary<uint, SV> _SVs = new Dictionary<uint, SV>();

        public Object(uint address)
        {
            _Address = address;
        }
        /// <summary>
        /// This constructor shares the value dictionary of obj instead of copying it.
        /// </summary>
        public Object(Object obj)
        {
            _Address = obj._Address;
            _SVs = obj._SVs;
        }
        public uint Address { get { return _Address; } }
        public uint SvCount { get { return (uint)_SVs.Count; } }
        /// <summary>
        /// A second call with an svId that is already present keeps the first value. Values are
        /// never updated or removed.
        /// </summary>
        public void AddSV(uint svId, long value)
        {
            bool found = false;
            ushort i = 0;
            for (i = 0; i < _SVs.Count; ++i)
            {
                if (_SVs[i].SvId == svId)
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                _SVs.Add(i, new SV(svId, value));
            }
        }
        /// <summary>
        /// svIndex is the position of the pair in insertion order, not its svId. For example, after
        /// AddSV(40, 5) and AddSV(12, 9), svIndex 1 gives id 12 and value 9.
        /// </summary>
        public void GetSvInformation(uint svIndex, out uint svId, out long value)
        {
            svId = 0;
            value = 0;
            if (_SVs.ContainsKey(svIndex))
            {
                svId = _SVs[svIndex].SvId;
                value = _SVs[svIndex].Value;
            }
        }
    }
    /// <summary>
    /// Holds an id and value pair. The constructor sets both, and the properties expose them
    /// read-only.
    /// </summary>
    internal class SV
    {
        private uint _SvId;
        private long _Value;

        public SV(uint svId, long value)
        {
            _SvId = svId;
            _Value = value;
        }
        public uint SvId { get { return _SvId; } }
        public long Value { get { return _Value; } }
    }
    #endregion //Private Structures
}
