/*
 * Checks the DataStructure API through its public members: which element types each structure kind
 * accepts, and lookups by id, by root and by type. It also checks parameter defaults, the
 * Configured flag and stored values. The last test checks that CopyTo leaves two structures
 * sharing the same elements. Each test builds its own structures with a null message callback, so
 * no state is shared between them.
 */
using System.Collections.Generic;
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using Xunit;

namespace torneTec.FlexRayMM.FlexRayDataModel.Tests
{
    public class DataStructureTests
    {
        [Fact]
        public void CreateAcceptsOnlyTheTypesOfItsKindAndNoDuplicateId()
        {
            // A null message callback is accepted here.
            DataStructure declaration = new DataStructure(EDataStructureType.EDataStructureType_Declaration, null);
            DataStructure hil = new DataStructure(EDataStructureType.EDataStructureType_HILAPI, null);

            // The same id "frame" is used in two structures, since ids only need to be unique
            // within one structure.
            Assert.Equal(EElementType.ECUFrame, declaration.CreateElement("frame", EElementType.ECUFrame).Type);
            Assert.Equal(EElementType.HILFrame, hil.CreateElement("frame", EElementType.HILFrame).Type);
            Assert.Equal(EElementType.Cluster, hil.CreateElement("cluster", EElementType.Cluster).Type);

            // A Declaration structure refuses HIL types, and a HIL API structure refuses ECU
            // types. Root cannot be created by a caller even in a structure whose root already
            // exists.
            Assert.Throws<IncorrectElementTypeException>(() => declaration.CreateElement("hil", EElementType.HILFrame));
            Assert.Throws<IncorrectElementTypeException>(() => hil.CreateElement("ecu", EElementType.ECUFrame));
            Assert.Throws<IncorrectElementTypeException>(() => hil.CreateElement("root", EElementType.Root));
            // A repeated id fails even when the type differs, and the first element stays, as the
            // check on its type below shows.
            Assert.Throws<ElementAlreadyExistsException>(() => declaration.CreateElement("frame", EElementType.ECUSignal));

            // Two elements, the root and "frame", so none of the refused calls added anything.
            Assert.Equal(2, declaration.Elements.Count);
            Assert.Equal(EElementType.ECUFrame, declaration.GetElement("frame").Type);
            Assert.False(hil.ContainsElement("ecu"));
            // This confirms that the refused Root call stored nothing under "root".
            Assert.False(hil.ContainsElement("root"));
        }

        [Fact]
        public void LookUpByIdRootAndType()
        {
            DataStructure structure = new DataStructure(EDataStructureType.EDataStructureType_HILAPI, null);
            IElementSuperUser first = structure.CreateElement("ecu1", EElementType.ECU);
            IElementSuperUser second = structure.CreateElement("ecu2", EElementType.ECU);
            structure.CreateElement("cluster", EElementType.Cluster);

            Assert.Same(first, structure.GetElement("ecu1"));
            Assert.Equal(EElementType.Root, structure.GetRootElement().Type);
            Assert.Same(structure.GetRootElement(), structure.GetElement(structure.GetRootElement().Id));
            // The comparison is done in order, so GetElements must return the ECUs in the order
            // they were created.
            Assert.Equal(new IElement[] { (IElement)first, (IElement)second }, structure.GetElements(EElementType.ECU));
            Assert.Empty(structure.GetElements(EElementType.HILFrame));
            Assert.True(structure.ContainsElement("cluster"));
            // A null id gives false instead of an exception.
            Assert.False(structure.ContainsElement(null));
            Assert.Throws<ElementDoesNotExistException>(() => structure.GetElement("missing"));
            // DeleteElement reports an unknown id the same way as GetElement.
            Assert.Throws<ElementDoesNotExistException>(() => structure.DeleteElement("missing"));
        }

        [Fact]
        public void ParametersHaveDefaultsAndKeepASetValue()
        {
            DataStructure structure = new DataStructure(EDataStructureType.EDataStructureType_HILAPI, null);
            IElement root = structure.GetRootElement();
            structure.CreateElement("task", EElementType.HILCommunicationTask);
            IElement task = structure.GetElement("task");
            structure.CreateElement("ecu", EElementType.ECU);
            IElement ecu = structure.GetElement("ecu");
            structure.CreateElement("buffer", EElementType.HILCCBuffer);

            // An ECU's ResponseAddress starts unconfigured, while the root's safety margin factors
            // start configured with defaults of 1.5 and 0.5.
            Assert.False(ecu.GetParameter("ResponseAddress").Configured);
            Assert.True(root.GetParameter("TXSlotSafetyMarginFactor").Configured);
            Assert.Equal(1.5, root.GetParameter("TXSlotSafetyMarginFactor").Value);
            Assert.Equal(0.5, root.GetParameter("RXSlotSafetyMarginFactor").Value);
            // Value is an object, so the boxed type must match too: CycleRepetition holds the int
            // 1 and SlotId the uint 0, and a boxed int 0 would not equal 0u.
            Assert.Equal(1, task.GetParameter("CycleRepetition").Value);
            Assert.Equal(0u, structure.GetElement("buffer").GetParameter("SlotId").Value);
            // ShortName defaults to an empty string and reads through to the ShortName parameter,
            // as the check after the assignment shows.
            Assert.Equal("", task.ShortName);

            task.GetParameter("ShortName").Value = "Task 1";
            root.GetParameter("TXSlotSafetyMarginFactor").Value = 2.0;

            // Assigning a value turns Configured on.
            ecu.GetParameter("ResponseAddress").Value = 7;

            Assert.True(ecu.GetParameter("ResponseAddress").Configured);
            Assert.Equal("Task 1", task.ShortName);
            // GetParameters is keyed by parameter name and shows the value that was just set.
            Assert.Equal(2.0, root.GetParameters()["TXSlotSafetyMarginFactor"].Value);
            // An unknown parameter name fails like a dictionary lookup.
            Assert.Throws<KeyNotFoundException>(() => task.GetParameter("NoSuchParameter"));
        }

        [Fact]
        public void CopyToSharesTheStructure()
        {
            DataStructure source = new DataStructure(EDataStructureType.EDataStructureType_HILAPI, null);
            DataStructure destination = new DataStructure(EDataStructureType.EDataStructureType_Declaration, null);

            // After CopyTo, both structures use the same elements: the root is the same object,
            // and a creation in either one shows in the other. The destination also accepts
            // HILLPDU although it was made as a Declaration, so the kind's type rules now follow
            // the source's.
            source.CopyTo(destination);
            source.CreateElement("buffer", EElementType.HILCCBuffer);

            Assert.Same(source.GetRootElement(), destination.GetRootElement());
            Assert.True(destination.ContainsElement("buffer"));
            Assert.Equal(EElementType.HILLPDU, destination.CreateElement("lpdu", EElementType.HILLPDU).Type);
            Assert.True(source.ContainsElement("lpdu"));
        }
    }
}
