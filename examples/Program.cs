// Builds a small HIL API structure the way the configuration tool does, saves it with .NET
// serialization to the file named on the command line, loads it back and prints it.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using torneTec.FlexRayMM.FlexRayDataModel;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;

/// <summary>
/// Routes every type name read from a stream through the structure's GetDeserializationType, so
/// names stored in a file resolve to the data model's types; the tests show the DataManager names
/// resolving to the same type as the current ones.
/// </summary>
class Binder : SerializationBinder
{
    /// <summary>
    /// The structure here only answers type lookups; the binder never changes it.
    /// </summary>
    private readonly DataStructure m_Component;

    public Binder(DataStructure component)
    {
        m_Component = component;
    }

    // A null answer leaves the type to the formatter's own lookup.
    public override Type BindToType(string assemblyName, string typeName)
    {
        // The assembly string from the stream is parsed into an AssemblyName before the lookup,
        // and both names are passed on unchanged.
        return m_Component.GetDeserializationType(new AssemblyName(assemblyName), typeName);
    }
}

static class Program
{
    /// <summary>
    /// Returns 2 when the argument count is wrong and 0 after a full save, load and print; file and
    /// formatter errors are not caught and end the program.
    /// </summary>
    static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: Example FILE");
            return 2;
        }

        // Its messages go to standard output. The HIL API kind decides which element types
        // CreateElement accepts.
        DataStructure structure = new DataStructure(EDataStructureType.EDataStructureType_HILAPI, message => Console.WriteLine(message));
        // The root exists as soon as the structure is built, so its id is read back rather than
        // chosen here.
        string root = structure.GetRootElement().Id;
        // Each row holds an id, an EElementType name and the parent's id. A parent row must come
        // before its children, since ConnectElements needs both elements to exist: "ecu" hangs
        // under "cluster", which the first row made.
        string[,] elements =
        {
            { "cluster", "Cluster", root }, { "ecu", "ECU", "cluster" },
            { "controller", "CommunicationController", "ecu" }, { "buffer", "HILCCBuffer", "controller" },
            { "task", "HILCommunicationTask", "ecu" }, { "inport", "HILInPort", "task" },
            { "outport", "HILOutPort", "task" }, { "frame", "HILFrame", "buffer" },
            { "signal", "HILSignal", root }, { "instance", "HILSignalInstance", "signal" },
        };
        for (int i = 0; i < elements.GetLength(0); i++)
        {
            // Enum.Parse throws for a type name that EElementType lacks.
            structure.CreateElement(elements[i, 0], Enum.Parse<EElementType>(elements[i, 1]));
            structure.ConnectElements(elements[i, 2], elements[i, 0]);
            // The loop names each element after its type plus " 1", so "buffer" becomes
            // "HILCCBuffer 1".
            structure.GetElement(elements[i, 0]).GetParameter("ShortName").Value = elements[i, 1] + " 1";
        }
        // These give "frame" and "instance" a second parent besides the one the loop gave them.
        structure.ConnectElements("outport", "frame");
        structure.ConnectElements("frame", "instance");
        // SlotId takes a uint and CycleRepetition an int, matching the types of their defaults in
        // the tests.
        structure.GetElement("buffer").GetParameter("SlotId").Value = 12u;
        structure.GetElement("task").GetParameter("CycleRepetition").Value = 4;
        structure.GetRootElement().GetParameter("TXSlotSafetyMarginFactor").Value = 1.25;

        BinaryFormatter formatter = new BinaryFormatter();
        // File.Create replaces an existing file, and the stream is closed before it is read back.
        using (FileStream file = File.Create(args[0]))
        {
            formatter.Serialize(file, structure);
        }

        DataStructure loaded;
        using (FileStream file = File.OpenRead(args[0]))
        {
            // The binder is set only for the load, where stored type names have to be resolved.
            formatter.Binder = new Binder(structure);
            loaded = (DataStructure)formatter.Deserialize(file);
        }
        // The loaded structure is rebuilt before anything is read from it.
        loaded.RebuildStructureAndUpdate();

        Console.WriteLine("TXSlotSafetyMarginFactor: " + loaded.GetRootElement().GetParameter("TXSlotSafetyMarginFactor").Value);
        foreach (IElement element in loaded.Elements.Values)
        {
            // Parent links are read through the structure's super-user interface, by the same id
            // as the public element.
            IElementSuperUser links = ((IDataStructureSuperUser)loaded).GetElement(element.Id);
            // The line for "frame", for example, lists both "buffer" and "outport" as parents.
            Console.WriteLine(element.Type + " " + element.Id + " '" + element.ShortName + "' parents: "
                + string.Join(", ", links.Parents.Keys));
        }
        Console.WriteLine("SlotId: " + loaded.GetElement("buffer").GetParameter("SlotId").Value);
        Console.WriteLine("CycleRepetition: " + loaded.GetElement("task").GetParameter("CycleRepetition").Value);
        return 0;
    }
}
