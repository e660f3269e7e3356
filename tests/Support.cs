using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using torneTec.FlexRayMM.FlexRayDataModel;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using Xunit;

namespace torneTec.FlexRayMM.FlexRayDataModel.Tests
{
    /// <summary>
    /// Builds the whole tree each kind of structure allows, through DataStructure as a caller does.
    /// </summary>
    internal static class Trees
    {
        // parent id, child id; an element's id is its type's name.
        public static readonly string[,] DeclarationLinks =
        {
            { "Root", "Cluster" }, { "Root", "ECUSignal" },
            { "Cluster", "ECU" }, { "Cluster", "Channel" },
            { "ECU", "InPort" }, { "ECU", "OutPort" }, { "ECU", "CommunicationController" }, { "ECU", "ECUDiagnosticAddress" },
            { "Channel", "CommunicationController" }, { "Channel", "ECUFrame" }, { "Channel", "InPort" }, { "Channel", "OutPort" },
            { "CommunicationController", "InPort" }, { "CommunicationController", "OutPort" },
            { "InPort", "ECUFrame" }, { "InPort", "ECULPDU" }, { "InPort", "ECUSignalInstance" },
            { "OutPort", "ECUFrame" }, { "OutPort", "ECULPDU" }, { "OutPort", "ECUSignalInstance" },
            { "ECUFrame", "ECUFrameMultiplexer" }, { "ECUFrame", "ECUSignalInstance" }, { "ECUFrame", "ECUAbsolutelyScheduledTiming" },
            { "ECUFrameMultiplexer", "ECUSubFrame" }, { "ECUSubFrame", "ECUSignalInstance" },
            { "ECUSignal", "ECUCoding" }, { "ECUSignal", "ECUSignalInstance" },
            { "ECULPDU", "ECUFrame" }, { "ECULPDU", "ECUAbsolutelyScheduledTiming" },
        };

        public static readonly string[,] HILAPILinks =
        {
            { "Root", "Cluster" }, { "Root", "HILSignal" },
            { "Cluster", "ECU" }, { "Cluster", "Channel" },
            { "ECU", "HILInPort" }, { "ECU", "HILOutPort" }, { "ECU", "CommunicationController" },
            { "ECU", "HILApplicationTask" }, { "ECU", "HILCommunicationTask" }, { "ECU", "HILGroundStateTask" },
            { "Channel", "CommunicationController" }, { "CommunicationController", "HILCCBuffer" },
            { "HILApplicationTask", "HILCommunicationTask" },
            { "HILCommunicationTask", "HILInPort" }, { "HILCommunicationTask", "HILOutPort" },
            { "HILCommunicationTask", "HILFrame" }, { "HILCommunicationTask", "HILLPDU" },
            { "HILCCBuffer", "HILFrame" }, { "HILCCBuffer", "HILLPDU" },
            { "HILInPort", "HILFrame" }, { "HILInPort", "HILSignalInstance" }, { "HILInPort", "HILLPDU" },
            { "HILOutPort", "HILFrame" }, { "HILOutPort", "HILSignalInstance" }, { "HILOutPort", "HILLPDU" },
            { "HILLPDU", "HILFrame" }, { "HILFrame", "HILSignalInstance" }, { "HILSignal", "HILSignalInstance" },
        };

        /// <summary>
        /// Creates one element of each type the links name, under the type's name as id, the root
        /// under "Root" by its own id, and connects every pair.
        /// </summary>
        public static DataStructure Build(EDataStructureType kind, string[,] links)
        {
            DataStructure structure = new DataStructure(kind, null);
            for (int i = 0; i < links.GetLength(0); i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    string id = links[i, j];
                    if (id != "Root" && !structure.ContainsElement(id))
                    {
                        structure.CreateElement(id, Enum.Parse<EElementType>(id));
                    }
                }
                structure.ConnectElements(Id(structure, links[i, 0]), links[i, 1]);
            }
            return structure;
        }

        public static string Id(DataStructure structure, string name)
        {
            return name == "Root" ? structure.GetRootElement().Id : name;
        }

        /// <summary>
        /// Every pair is linked both ways: the parent lists the child under the child's type and
        /// the child lists the parent under the parent's type.
        /// </summary>
        public static void AssertLinked(DataStructure structure, string[,] links)
        {
            for (int i = 0; i < links.GetLength(0); i++)
            {
                IElement parent = structure.GetElement(Id(structure, links[i, 0]));
                IElement child = structure.GetElement(links[i, 1]);
                Assert.True(parent.GetChildren(child.Type).Contains(child), links[i, 0] + " -> " + links[i, 1]);
                Assert.True(child.GetParents(parent.Type).Contains(parent), links[i, 1] + " <- " + links[i, 0]);
            }
        }

        /// <summary>
        /// Saves the structure with BinaryFormatter and loads it back as the loading tool does:
        /// a binder asks GetDeserializationType, then RebuildStructureAndUpdate relinks.
        /// </summary>
        public static DataStructure SaveAndLoad(DataStructure structure)
        {
#pragma warning disable SYSLIB0011
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, structure);
            stream.Position = 0;
            formatter.Binder = new Binder(structure);
            DataStructure loaded = (DataStructure)formatter.Deserialize(stream);
#pragma warning restore SYSLIB0011
            loaded.RebuildStructureAndUpdate();
            return loaded;
        }

        private class Binder : SerializationBinder
        {
            private readonly DataStructure m_Component;

            public Binder(DataStructure component)
            {
                m_Component = component;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                return m_Component.GetDeserializationType(new AssemblyName(assemblyName), typeName);
            }
        }

        /// <summary>
        /// Every element is back with the same type and every parameter, but those that hold
        /// references into a structure, with the same value of its declared type and the same
        /// configurable flag.
        /// </summary>
        public static void AssertSameValues(DataStructure saved, DataStructure loaded)
        {
            Assert.Equal(saved.Elements.Keys, loaded.Elements.Keys);
            foreach (IElement element in saved.Elements.Values)
            {
                IElement copy = loaded.GetElement(element.Id);
                Assert.Equal(element.Type, copy.Type);
                foreach (IParameter parameter in element.GetParameters().Values)
                {
                    if (parameter.Type != typeof(IElement))
                    {
                        IParameter loadedParameter = copy.GetParameter(parameter.Id);
                        Assert.True(parameter.Value?.GetType() == loadedParameter.Value?.GetType(), element.Id + "." + parameter.Id + ": " + loadedParameter.Value?.GetType());
                        Assert.Equal(parameter.Value, loadedParameter.Value);
                        Assert.True(parameter.Configurable == loadedParameter.Configurable, element.Id + "." + parameter.Id + " configurable");
                    }
                }
            }
        }

        /// <summary>
        /// Disconnects every pair and checks that neither side lists the other any more.
        /// </summary>
        public static void UnlinkAll(DataStructure structure, string[,] links)
        {
            for (int i = 0; i < links.GetLength(0); i++)
            {
                structure.DisconnectElements(Id(structure, links[i, 0]), links[i, 1]);
                IElement parent = structure.GetElement(Id(structure, links[i, 0]));
                IElement child = structure.GetElement(links[i, 1]);
                Assert.DoesNotContain(child, parent.GetChildren(child.Type));
                Assert.DoesNotContain(parent, child.GetParents(parent.Type));
            }
        }
    }
}
