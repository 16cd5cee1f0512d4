/*
 * Fills the scene store and the venue preset store through their Add methods and reads them back
 * by position or by preset id. The checks cover duplicate names, addresses and ids, entries added
 * under a parent that does not exist, and the empty values returned for indexes out of range.
 */
using RALRAREX.Common;
using Xunit;

namespace RALRAREX.Common.Tests
{
    public class StoreTests
    {
        [Fact]
        public void SceneStoreReadsBackGroupsScenesObjectsAndValuesByIndex()
        {
            SceneInformation scenes = new SceneInformation();
            scenes.AddSceneGroup("Main");
            // A group name added twice is kept once: the count below is 2.
            scenes.AddSceneGroup("Main");
            scenes.AddSceneGroup("Zone");
            scenes.AddScene("Main", 10, "Day");
            scenes.AddScene("Main", 11, "Night");
            // A scene whose name is already in the group is not added again, so "Main" holds two
            // scenes, and "Night" keeps index 11.
            scenes.AddScene("Main", 12, "Day");
            scenes.AddScene("Missing", 1, "Dawn");
            scenes.AddObject("Main", "Night", 0x100);
            // Adding the same object address twice leaves one object.
            scenes.AddObject("Main", "Night", 0x100);
            scenes.AddObject("Main", "Night", 0x200);
            scenes.AddSV("Main", "Night", 0x200, 5, -3);
            // A second SV with id 5 is ignored: the first value, -3, is the one read back.
            scenes.AddSV("Main", "Night", 0x200, 5, 9);
            scenes.AddSV("Main", "Night", 0x200, 6, 4);

            Assert.Equal(2, scenes.SceneGroupCount);
            Assert.Equal("Zone", scenes.GetSceneGroupName(1));
            Assert.Equal(2u, scenes.GetSceneCount(0));
            Assert.Equal("Night", scenes.GetSceneName(0, 1));
            Assert.Equal(11u, scenes.GetSceneIndex(0, 1));
            Assert.Equal(2u, scenes.GetObjectCount(0, 1));
            Assert.Equal(0x200u, scenes.GetObjectAddress(0, 1, 1));
            Assert.Equal(2u, scenes.GetSvCount(0, 1, 1));
            uint id;
            long value;
            scenes.GetSvInformation(0, 1, 1, 0, out id, out value);
            Assert.Equal(5u, id);
            Assert.Equal(-3, value);
            // Reading an SV past the end gives id 0. In the same way, an unknown group gives an
            // empty scene name and an object count of 0.
            scenes.GetSvInformation(0, 1, 1, 2, out id, out value);
            Assert.Equal(0u, id);
            Assert.Equal("", scenes.GetSceneName(3, 0));
            Assert.Equal(0u, scenes.GetObjectCount(1, 0));

            // Clearing the store built from scenes also empties scenes, so this constructor shares
            // the original's data rather than copying it.
            new SceneInformation(scenes).Clear();
            Assert.Equal(0, scenes.SceneGroupCount);
        }

        [Fact]
        public void VenuePresetsReadBackScenesAndInitialValuesByPresetId()
        {
            VenuePresetsInformation presets = new VenuePresetsInformation();
            presets.AddVenuePreset(4, 2, true);
            // A preset id added again is ignored: preset 4 keeps config index 2, and the count
            // stays 2.
            presets.AddVenuePreset(4, 9, true);
            presets.AddVenuePreset(8, 3, false);
            presets.AddScene(8, 12);
            // Only the first scene added to a preset counts for GetSceneIndex: 12, not 13.
            presets.AddScene(8, 12);
            presets.AddScene(8, 13);
            // An SV added before its object exists is dropped. Object 0x100 reads back with 0 SVs.
            presets.AddInitialValueObjectSV(8, 0x100, 1, 5);
            presets.AddInitialValueObject(8, 0x100);
            presets.AddInitialValueObject(8, 0x200);
            presets.AddInitialValueObject(8, 0x200);
            presets.AddInitialValueObjectSV(8, 0x200, 3, -7);
            presets.AddInitialValueObjectSV(8, 0x200, 4, 9);
            // Object 0x300 was never added, so this SV is dropped and the object count stays 2.
            presets.AddInitialValueObjectSV(8, 0x300, 4, 9);

            Assert.Equal(2, presets.GetCount());
            Assert.Equal(2u, presets.GetConfigIndex(4));
            Assert.Equal(3u, presets.GetConfigIndex(8));
            Assert.Equal(12, presets.GetSceneIndex(8));
            Assert.Equal(2, presets.GetInitialValuesObjectCount(8));
            Assert.Equal(0x200u, presets.GetObjectAddress(8, 1));
            Assert.Equal(0u, presets.GetSvCount(8, 0));
            Assert.Equal(2u, presets.GetSvCount(8, 1));
            uint id;
            long value;
            presets.GetSvInformation(8, 1, 1, out id, out value);
            Assert.Equal(4u, id);
            Assert.Equal(9, value);
            Assert.Equal(8u, presets.GetPreset(8).PresetID);
            // An unknown preset id gives null here, and 0 from the count and index readers.
            Assert.Null(presets.GetPreset(5));
            Assert.Equal(0, presets.GetInitialValuesObjectCount(4));
            Assert.Equal(0u, presets.GetSvCount(4, 0));
            Assert.Equal(0, presets.GetSceneIndex(4));
        }
    }
}
