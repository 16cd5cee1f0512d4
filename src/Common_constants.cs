using System.Collections.Generic;

#pragma warning disable 1591

namespace RALRAREX.Common
{
    /// <summary>	
    /// Sample Rate Constants
    /// </summary>
    public enum SampleRate : int
    {
        /// <summary>
        /// The enum values are small indices, not rates in kHz.
        /// </summary>
        SampleRate48 = 0,
        SampleRate96 = 1,
        SampleRate192 = 2,
    }
    /// <summary>	
    /// Control Order Constants
    /// </summary>
    public enum eControlOrder : short
    {
        /// <summary>
        /// The short underlying type fixes how these values are stored and cast.
        /// </summary>
        Rows = 0,
        Columns = 1,
    }

    /// <summary>	
    /// Control Placement Constants
    /// </summary>
    public enum eControlPlacement : short
    {
        Centered = 0,
        Skewed = 1,
    }
    public enum eDefaultControl : int
    {
        Button = 0,
        Fader = 1,
        Rotary = 2,
        Edit = 3,
        List = 4,
    }

    public enum eConverterMethods : int
    {
        /// <summary>
        /// The values run without gaps from 0 to 24, in two groups. Adding a member in the middle
        /// renumbers every later one, so changes should be appended at the end.
        /// </summary>
        dFromFrequency = 0,
        dSVToDouble = 1,
        dToCrownGain = 2,
        dToCrownGainLong = 3,
        dToDelay = 4,
        dToDiscrete = 5,
        dToFloat = 6,
        dToFreeCycles = 7,
        dToGain = 8,
        dToInputGain = 9,
        dToLog = 10,
        dToScalar = 11,
        dToTemp = 12,
        lDoubleToSV = 13,
        lFromCrownGain = 14,
        lFromCrownGainLong = 15,
        lFromDelay = 16,
        lFromDiscrete = 17,
        lFromFloat = 18,
        lFromFreeCycles = 19,
        lFromGain = 20,
        lFromInputGain = 21,
        lFromLog = 22,
        lFromScalar = 23,
        lFromTemp = 24,
    }

    /// <summary>
    /// Only the zero value is named, so any other value must be compared as a number.
    /// </summary>
    public enum eStatus : short
    {
        Success = 0,
    }

    /// <summary>
    /// Represents a virtual device on a AudioArchitect node
    /// </summary>
    public enum SoundwebVirtualDevices : byte
    {
        /// <summary>
        /// The declared order matches 0 to 5 without gaps. The class IDs in
        /// SoundwebVirtualDevicesClassID use different numbers, so the two enums cannot be cast
        /// into each other.
        /// </summary>
        VDNodeManager = 0, //VDID_Node_Manager
        VDLinking = 1, //VDID_Linking
        VDLogic = 2, //VDID_Logic
        VDAudio = 3,//VDID_Audio
        VDRawMessage = 4,//VDID_Raw_Message
        VDControlPorts = 5,//VDID_Control_Ports
    }

    /// <summary>
    /// Attached device class IDs OLD
    /// </summary>
    public enum NodeClassID : int
    {
        /// <summary>
        /// The numbers have gaps, for example 13, 14 and 128 to 300 are unused. Casting an unlisted
        /// int into this enum still succeeds but matches no member.
        /// </summary>
        LondonArchitect = 4, //ClassID_London_Architect
        BLU80 = 5, //ClassID_BLU_80
        BLU32 = 10, //ClassID_BLU_32
        BLU16 = 11, //ClassID_BLU_16
        BLU10 = 12, //ClassID_BLU_10
        BLU8 = 15, //ClassID_BLU_8
        BLUX4 = 16, //ClassID_BLU_X4
        BLU80A = 17, //ClassID_BLU_80A
        BLU32A = 18, //ClassID_BLU_32A
        BLU16A = 19, //ClassID_BLU_16A
        /// <summary>
        /// Only these three members carry a ClassID suffix. Code that uses the names should keep
        /// them as they stand.
        /// </summary>
        AdvanceCore16ClassID = 20,
        AdvanceCore32ClassID = 21,
        AdvanceCore64ClassID = 22,
        BLU800 = 124,
        BLU320 = 125,
        BLU160 = 126,
        BLU120 = 127,
        BLU100 = 301,
        BLU101 = 302,
        BLU102 = 303
    }

    /// <summary>
    /// Attached device class IDs
    /// </summary>
    public enum SoundwebVirtualDevicesClassID : int
    {
        ClassIDNodeManager = 0, //ClassID_Node_Manager
        ClassIDLinking = 6, //ClassID_Linking
        ClassIDLogic = 7, //ClassID_Logic
        ClassIDAudio = 8, //ClassID_Audio
        ClassIDRawMessage = 9, //ClassID_Raw_Message
        /// <summary>
        /// This value is outside the 0 to 9 range of the other class IDs here.
        /// </summary>
        ClassIDControlPorts = 999, //ClassID_Control_Ports
    }

    /// <summary>
    /// Represents a object type on a AudioArchitect node, and tells wat
    /// type of object to create when working with Soundweb Node files.
    /// </summary>
    public enum ObjectClassID : ushort
    {
        ObjClassAmbientNoiseCompensator = 67, //Amb Noise Comp!
        ObjClassAutomixer = 68, //Automixer!
        ObjClassAnalogueInputCard = 69, //Analog In Card
        ObjClassAnalogueOutputCard = 70,  //Analog Out Card!
        ObjClassDigitalInputCard = 71, //Digital In Card!
        ObjClassDigitalOutputCard = 72, //Digital Out Card! 
        ObjClassCompressor = 73, //Compressor!
        ObjClassCrossover = 74, //Crossover!
        ObjClassDelay = 75, //Delay!
        ObjClassDucker = 76, //Ducker!
        ObjClassExpander = 77, //Expander!
        ObjClassFanIn = 78, //FanIn!
        ObjClassFanOut = 79, //FanOut!
        ObjClassFIRFilter = 80, //FIR Filter!
        ObjClassGain = 81, //Gain!
        ObjClassGate = 82, //Gate!
        ObjClassGraphicEQ = 83, //GraphicEQ!
        ObjClassHighPassFilter = 84, //HP Filter!
        ObjClassCobraNetInputBundle = 85,  //Cobra Net In!
        ObjClassInputPort = 86, //Input Port!
        ObjClassLeveller = 87, //Leveller!
        ObjClassLimiter = 88, //Limiter!
        ObjClassLowPassFilter = 89, //LP Filter!
        ObjClassMatrixMixer = 90, //Matrix Mixer!
        ObjClassMeter = 91, //Meter!
        ObjClassMixer = 92, //Mixer! 
        ObjClassModulator = 93, //Modulator!
        ObjClassNInputGain = 94, //N-Input Gain!
        ObjClassNetworkSelector = 95, //Network Selector!
        ObjClassNoiseGenerator = 96, //Noise Generator!
        ObjClassCobraNetOutputBundle = 97, //Cobra Net Out!
        ObjClassOutputPort = 98, //Output Port!
        ObjClassParametricEQ = 99, //Param EQ!
        ObjClassPhaseFilter = 100, //Phase Filter!
        ObjClassBluAecInputCard = 101, //AEC In
        /// <summary>
        /// This shares the value 102 with ObjClassCrossoverBand. A switch cannot have both as
        /// separate cases, and Enum.ToString may return either name for 102.
        /// </summary>
        DuplicateStereoCrossoverClassId = 102, //Duplicate Stereo Crossover Filter
        /// <summary>
        /// The value 103 is not assigned.
        /// </summary>
        ObjClassRMSMeter = 104, //RMSMeter!
        ObjClassSourceMatrix = 105, //Source Matrix!
        ObjClassSourceSelector = 106, //Source Selector!
        ObjClassSummer = 107, //Summer!
        ObjClassToneGenerator = 108, //Tone Generator!

        ObjClassStereoDucker = 301, //Stereo Ducker!
        ObjClassStereoExpander = 303, //Stereo Expander!
        ObjClassStereoGate = 304, //Stereo Gate!
        ObjClassStereoGraphicEq = 305, //Stereo Graphic EQ!

        ObjClassMeterTrigger = 307, //Meter Trigger! 
        ObjClassNonGapAmbientNoiseCompensator = 308, //Non-Gap Amb Noise Compensator!
        /// <summary>
        /// The trailing comment repeats the one on ObjClassParametricEQ, but this member has its
        /// own value, 309.
        /// </summary>
        ObjClassStereoParametricEq = 309, //Param EQ!
        ObjClassStereoCompressor = 310, //Stereo Compressor!
        ObjClassStereoCrossover = 311, //Stereo Crossover!
        ObjClassMatrixRouter = 314, //MatrixRouter!


        /// <summary>
        /// This is declared out of numeric order and duplicates 102 above. Per its comment, it is
        /// not stored in the file.
        /// </summary>
        ObjClassCrossoverBand = 102, //Circular struct inside crossover object - doesn't exist in the file

        LogicClassSource = 350,
        LogicClassEnd = 351,
        LogicClassAND = 352,
        LogicClassOR = 353,
        LogicClassNOT = 354,
        /// <summary>
        /// The value 355 is skipped.
        /// </summary>
        LogicClassTruthTable = 356,
        LogicClassPulse = 357,
        LogicClassCounter = 358,
        LogicClassPreset = 359,
        LogicClassNOR = 360,
        LogicClassNAND = 361,
        LogicClassCalendar = 362,
        LogicClassCounterTrigger = 363,
        LogicClassDelay = 364,
        LogicClassSerialTable = 365,
        LogicClassPulse2 = 366,
        LogicClassLynch = 367,
        LogicClassComparator = 368,
        LogicClassValue = 369,
        LogicClassTimedDelay = 370,
        LogicClassDeviceMonitor = 371,
        LogicClassEventLogMonitor = 372,
        LogicClassSnapshot = 373,
        LogicClassPriorityEncoder = 374,

        ObjClassMacro = 399, //Macro!
    }
    /// <summary>
    /// These values overlap numbers used in ObjectClassID, for example 104 and 105. A raw number
    /// therefore has to be read with the correct enum type.
    /// </summary>
    public enum SVClassID : ushort
    {
        SVClassUnknown = 104,
        SVClassDiscrete = 105,
        SVClassGain = 106,
        SVClassDecibels = 107,
        SVClassFixedPointDecibels = 108,
        SVClassDecibelsOut = 109,
        SVClassLevel = 110,
        SVClassMute = 111,
        SVClassPolarity = 112,
        SVClassSwitch = 113,
        SVClassGate = 114,
        SVClassOnline = 115,
        SVClassYesNo = 116,
        SVClassDelay = 117,
        SVClassCompressorThreshold = 118,
        SVClassRatio = 119,
        SVClassFilterShape = 120,
        SVClassFrequency = 121,
        SVClassPercentage = 122,
        SVClassPEQFilter = 123,
        SVClassFilterSlope = 124,
        SVClassFilterWidth = 125,
        SVClassNotch = 126,
        SVClassPhase = 127,
        SVClassSource = 128,
        SVClassNoiseType = 129,
        SVClassExpanderRatio = 130,
        SVClassSpeed = 131,
        SVClassCrossoverFilter = 132,
        SVClassMatrixGain = 133,
        SVClassPan = 134,
        SVClassRangedPercentage = 135,
        SVClassIPAddress = 136,
        SVClassRealTimeClock = 137,
        SVClassCardInputGain = 138,
        SVClassCM1Int24 = 139,
        SVClassCM1Int24Sens = 140,
        /// <summary>
        /// A second block starts at 900 and runs without gaps to 915.
        /// </summary>
        SVClassSeconds = 900,
        SVClassByte = 901,
        SVClassSignedByte = 902,
        SVClassSignedWord = 903,
        SVClassWord = 904,
        SVClassLong = 905,
        SVClassUnsignedLong = 906,
        SVClassFloat = 907,
        SVClassString = 908,
        SVClassHex = 909,
        SVClassHex8 = 910,
        SVClassCM1FreeCycles = 911,
        SVClassFreeMemory = 912,
        SVClassTimeSpan = 913,
        SVClassPercentageControl = 914,
        SVClassTemperature = 915,
        SVClassBinary = 916,
    }
}

#pragma warning restore 1591
