/*
 * Saves HIL API and Declaration structures through Trees.SaveAndLoad and checks that every value,
 * Configurable flag and link comes back. It then checks that the loaded structure still accepts
 * new elements and links. Set and NameEveryElement prepare the values, mixing uint, int, bool,
 * string and null so that each boxed type must come back. The last test checks
 * GetDeserializationType directly: the current and DataManager names map to the same type, and
 * unknown names give null.
 */
using System;
using System.Reflection;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using Xunit;

namespace torneTec.FlexRayMM.FlexRayDataModel.Tests
{
    public class SerializationTests
    {
        // The elements of a Declaration structure that can be saved, linked as far as they allow.
        private static readonly string[,] SerializableDeclarationLinks =
        {
            { "Root", "Cluster" }, { "Cluster", "ECU" }, { "Cluster", "Channel" },
            { "ECU", "InPort" }, { "ECU", "OutPort" }, { "ECU", "CommunicationController" }, { "ECU", "ECUDiagnosticAddress" },
            { "Channel", "CommunicationController" }, { "Channel", "InPort" }, { "Channel", "OutPort" },
            { "CommunicationController", "InPort" }, { "CommunicationController", "OutPort" },
        };

        /// <summary>
        /// The value is set before the flag, and both are compared after loading.
        /// </summary>
        private static void Set(DataStructure structure, string id, string parameter, object value, bool configurable)
        {
            IParameter target = structure.GetElement(id).GetParameter(parameter);
            target.Value = value;
            target.Configurable = configurable;
        }

        // Gives every element a ShortName that is not configurable and a FibexId that is, so both
        // base values and their flags must come back.
        private static void NameEveryElement(DataStructure structure)
        {
            // Each value is built from the element's id, for example "Name of ECU", so values
            // swapped between elements would not match.
            foreach (IElement element in structure.Elements.Values)
            {
                Set(structure, element.Id, "ShortName", "Name of " + element.Id, false);
                Set(structure, element.Id, "FibexId", "FIBEX-" + element.Id, true);
            }
        }

        [Fact]
        public void HILAPIStructureComesBackWithEveryLinkAndValue()
        {
            DataStructure structure = Trees.Build(EDataStructureType.EDataStructureType_HILAPI, Trees.HILAPILinks);
            NameEveryElement(structure);
            // The values cover uint, bool and int, so a value that came back as another numeric
            // type would fail the comparison.
            Set(structure, "CommunicationController", "TerminationMode", 3u, false);
            Set(structure, "HILCCBuffer", "SlotId", 12u, false);
            Set(structure, "HILFrame", "KeySlotWasUsed", true, false);
            Set(structure, "HILInPort", "GenerateTRCSignalVariable", true, false);
            Set(structure, "HILInPort", "GenerateTRCFrameVariable", true, false);
            Set(structure, "HILLPDU", "FillBit", true, true);
            // A null value must also come back as null.
            Set(structure, "HILLPDU", "FlexRayKeyFrameType", null, false);
            Set(structure, "HILCommunicationTask", "CycleRepetition", 4, true);

            DataStructure loaded = Trees.SaveAndLoad(structure);

            Trees.AssertSameValues(structure, loaded);
            Assert.Equal("Name of HILInPort", loaded.GetElement("HILInPort").ShortName);
            Trees.AssertLinked(loaded, Trees.HILAPILinks);
            // The new frame is linked only after loading, to show that the type rules and links
            // still work on the loaded copy.
            loaded.CreateElement("frame2", EElementType.HILFrame);
            loaded.ConnectElements("HILInPort", "frame2");
            loaded.ConnectElements("HILCCBuffer", "frame2");
            Assert.Contains(loaded.GetElement("frame2"), loaded.GetElement("HILInPort").GetChildren(EElementType.HILFrame));
            // The link table still matches the loaded structure, since the links added after
            // loading are not in it.
            Trees.UnlinkAll(loaded, Trees.HILAPILinks);
        }

        [Fact]
        public void DeclarationStructureComesBackWithEveryLinkAndValue()
        {
            DataStructure structure = Trees.Build(EDataStructureType.EDataStructureType_Declaration, SerializableDeclarationLinks);
            NameEveryElement(structure);
            Set(structure, "CommunicationController", "TerminationMode", 3u, false);
            // The address is set as an int literal, so it has to come back as an int.
            Set(structure, "ECUDiagnosticAddress", "DiagnosticAddress", 0x7E0, false);

            DataStructure loaded = Trees.SaveAndLoad(structure);

            Trees.AssertSameValues(structure, loaded);
            Trees.AssertLinked(loaded, SerializableDeclarationLinks);
            // ECUFrame is not in the saved table and is first created here, under InPort, OutPort
            // and Channel.
            loaded.CreateElement("ECUFrame", EElementType.ECUFrame);
            loaded.ConnectElements("InPort", "ECUFrame");
            loaded.ConnectElements("OutPort", "ECUFrame");
            loaded.ConnectElements("Channel", "ECUFrame");
            // The link is checked from the child's side, through GetParents.
            Assert.Contains(loaded.GetElement("InPort"), loaded.GetElement("ECUFrame").GetParents(EElementType.InPort));
            Trees.UnlinkAll(loaded, SerializableDeclarationLinks);
        }

        [Fact]
        public void DeserializationTypeMapsOldAndCurrentNames()
        {
            DataStructure structure = new DataStructure(EDataStructureType.EDataStructureType_HILAPI, null);

            // The current assembly and namespace and the DataManager ones resolve to the same
            // HILFrame type.
            Type current = structure.GetDeserializationType(new AssemblyName("torneTec.FlexRayMM.FlexRayDataModel"), "torneTec.FlexRayMM.FlexRayDataModel.HILFrame");
            Type old = structure.GetDeserializationType(new AssemblyName("torneTec.FlexRayMM.DataManager"), "torneTec.FlexRayMM.DataManager.InternalData.HILFrame");
            // The DataManager interfaces name of EElementType maps to the current enum.
            Type oldInterface = structure.GetDeserializationType(new AssemblyName("torneTec.FlexRayMM.DataManager.Interfaces"), "torneTec.FlexRayMM.DataManager.Interfaces.EElementType");

            Assert.Equal(current, old);
            Assert.Equal("HILFrame", current.Name);
            Assert.Equal(typeof(EElementType), oldInterface);
            // A known assembly with an unknown type name gives null.
            Assert.Null(structure.GetDeserializationType(new AssemblyName("torneTec.FlexRayMM.FlexRayDataModel"), "torneTec.FlexRayMM.FlexRayDataModel.Unknown"));
            // A known type name under another assembly also gives null, so the assembly name takes
            // part in the match.
            Assert.Null(structure.GetDeserializationType(new AssemblyName("Other"), "torneTec.FlexRayMM.FlexRayDataModel.HILFrame"));
        }
    }
}
