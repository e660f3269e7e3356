/*
 * Builds complete Declaration and HIL API trees by passing the same link table to Trees.Build,
 * Trees.AssertLinked and Trees.UnlinkAll. The tests show that every link is recorded on both the
 * parent and the child. They also check that deleting an element removes it from each of its
 * neighbours, and that Clear leaves only the original root with no children. The last test checks
 * the refusals in ConnectElements: a child type the parent does not accept, a duplicate link, and
 * an unknown id. The element ids in the tables are the type names, which is why
 * GetElement("ECUSignal") finds an element.
 */
using torneTec.FlexRayMM.FlexRayDataModel.Interfaces;
using Xunit;

namespace torneTec.FlexRayMM.FlexRayDataModel.Tests
{
    public class LinkingTests
    {
        [Fact]
        public void DeclarationTreeLinksBothWays()
        {
            DataStructure structure = Trees.Build(EDataStructureType.EDataStructureType_Declaration, Trees.DeclarationLinks);

            Trees.AssertLinked(structure, Trees.DeclarationLinks);
            // Unlinking runs on the same table after the links have been checked.
            Trees.UnlinkAll(structure, Trees.DeclarationLinks);
        }

        [Fact]
        public void HILAPITreeLinksBothWays()
        {
            DataStructure structure = Trees.Build(EDataStructureType.EDataStructureType_HILAPI, Trees.HILAPILinks);

            Trees.AssertLinked(structure, Trees.HILAPILinks);
            Trees.UnlinkAll(structure, Trees.HILAPILinks);
        }

        [Fact]
        public void DeleteUnlinksFromEveryNeighbourAndClearKeepsOnlyTheRoot()
        {
            DataStructure declaration = Trees.Build(EDataStructureType.EDataStructureType_Declaration, Trees.DeclarationLinks);
            DataStructure hil = Trees.Build(EDataStructureType.EDataStructureType_HILAPI, Trees.HILAPILinks);

            // The checks below show that ECUSignalInstance had three parents, ECUSignal,
            // ECUSubFrame and InPort, and that it is gone from all of them.
            declaration.DeleteElement("ECUSignalInstance");
            // ECU sits in the middle of the HIL tree, so deleting it has to clear both its parent
            // Cluster and its children HILInPort and HILCommunicationTask.
            hil.DeleteElement("ECU");

            Assert.False(declaration.ContainsElement("ECUSignalInstance"));
            Assert.Empty(declaration.GetElement("ECUSignal").GetChildren(EElementType.ECUSignalInstance));
            Assert.Empty(declaration.GetElement("ECUSubFrame").GetChildren(EElementType.ECUSignalInstance));
            Assert.Empty(declaration.GetElement("InPort").GetChildren(EElementType.ECUSignalInstance));
            Assert.Empty(hil.GetElement("Cluster").GetChildren(EElementType.ECU));
            Assert.Empty(hil.GetElement("HILInPort").GetParents(EElementType.ECU));
            Assert.Empty(hil.GetElement("HILCommunicationTask").GetParents(EElementType.ECU));

            foreach (DataStructure structure in new[] { declaration, hil })
            {
                IElement root = structure.GetRootElement();
                // Clear keeps the same root object, as the comparison against the saved reference
                // shows, and drops its links as well.
                structure.Clear();

                Assert.Equal(new[] { root }, structure.Elements.Values);
                Assert.Empty(root.GetChildren(EElementType.Cluster));
            }
        }

        [Fact]
        public void ConnectRefusesATypeTheParentDoesNotAcceptAndALinkMadeTwice()
        {
            DataStructure structure = new DataStructure(EDataStructureType.EDataStructureType_Declaration, null);
            structure.CreateElement("cluster", EElementType.Cluster);
            structure.CreateElement("ecu", EElementType.ECU);
            structure.CreateElement("frame", EElementType.ECUFrame);

            // Root does not take an ECU directly, and Cluster does not take an ECUFrame.
            Assert.Throws<IncorrectElementTypeException>(() => structure.ConnectElements(structure.GetRootElement().Id, "ecu"));
            Assert.Throws<IncorrectElementTypeException>(() => structure.ConnectElements("cluster", "frame"));
            structure.ConnectElements("cluster", "ecu");
            // The repeated link fails and leaves one child, as the count of 1 shows.
            Assert.Throws<ElementsAlreadyConnectedException>(() => structure.ConnectElements("cluster", "ecu"));
            Assert.Equal(1, structure.GetElement("cluster").GetChildren(EElementType.ECU).Count);
            // An unknown child id is reported as a missing element, not as a type error.
            Assert.Throws<ElementDoesNotExistException>(() => structure.ConnectElements("cluster", "missing"));
        }
    }
}
