/*
 * Exercises message transport and data-contract support. Request and response messages are packed
 * into a TransporterEnvelope, sent through BinaryFormatter and unpacked; the test checks each kind
 * of parameter carrier and a carried exception. KnownTypesAnalyzer is checked on an object graph
 * whose members are declared as a base type, and on a tree with back links and a non-public
 * getter. Its result is then handed to DataContractHelper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Cynorix.ClrExtension.Common.Messages;
using Cynorix.Dtm;
using Cynorix.FrameComponent.Utilities;
using Xunit;

namespace Cynorix.ClrExtension.Tests
{
    /// <summary>
    /// Member-less base type; ItemHolder declares its members as Item, so a CountedItem value must
    /// be listed as a known type to serialize.
    /// </summary>
    [DataContract]
    public class Item
    {
    }

    [DataContract]
    public class CountedItem : Item
    {
        [DataMember]
        public int Count { get; set; }
    }

    [DataContract]
    public class ItemHolder
    {
        [DataMember]
        public Item Item { get; set; }

        [DataMember]
        public List<Item> More { get; set; }
    }

    /// <summary>
    /// IsReference makes DataContractSerializer write shared objects once and refer to them, so the
    /// Parent back link does not recurse without end.
    /// </summary>
    [DataContract(IsReference = true)]
    public class Node
    {
        [DataMember]
        public Node Parent { get; set; }

        [DataMember]
        public List<Node> Children { get; set; }

        /// <summary>
        /// Getter is internal, giving the analyzer a member it cannot reach through a public
        /// getter.
        /// </summary>
        [DataMember]
        public Item Hidden { internal get; set; }
    }

    public class MessageTests
    {
        // What the transport does with an envelope: binary serialization across the pipe.
        private static TransporterMessage SendAndReceive(TransporterMessage message)
        {
            // Mirrors the pipe: Package before serializing, Unpackage after deserializing from the
            // rewound stream.
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, TransporterEnvelope.Package(message));
                stream.Position = 0;
                return ((TransporterEnvelope)formatter.Deserialize(stream)).Unpackage();
            }
        }

        [Fact]
        public void RequestCarriersBlobsAndExceptionRoundTripThroughTheEnvelope()
        {
            var target = new ObjectReference(typeof(IDtm));
            var passedObject = new ObjectReference(typeof(IDtmInformation));
            var holder = new ItemHolder { Item = new CountedItem { Count = 3 } };
            // The five carriers cover a string, a byte blob, a data-contract object, an object
            // reference and null.
            var request = new InvokeMethodRequest(
                target,
                new MethodReference(MethodType.SynchronousMethod, "Run", new[] { "System.String" }),
                new[] { ParameterCarrier.Create("text"), ParameterCarrier.Create(new byte[] { 1, 2, 3 }), ParameterCarrier.Create(holder), ParameterCarrier.Create(passedObject), null })
            {
                MessageId = 7
            };

            var received = (InvokeMethodRequest)SendAndReceive(request);

            Assert.Equal(7, received.MessageId);
            Assert.Equal(target.Id, received.Target.Id);
            Assert.Equal("Run", received.Method.Name);
            // Resolve turns each received carrier back into its value, in order.
            var values = received.ParameterCarriers.Select(ParameterCarrier.Resolve).ToList();
            Assert.Equal("text", values[0]);
            Assert.Equal(new byte[] { 1, 2, 3 }, values[1]);
            Assert.Equal(3, ((CountedItem)((ItemHolder)values[2]).Item).Count);
            Assert.Equal(passedObject.Id, ((ObjectReference)values[3]).Id);
            // ImplementedInterface is carried as a type name, which TypeParser maps back to the
            // IDtmInformation type.
            Assert.Equal(typeof(IDtmInformation), TypeParser.GetType(((ObjectReference)values[3]).ImplementedInterface));
            Assert.Null(values[4]);

            // An exception crosses as ExceptionInfo; Resolve rebuilds one of the same type with
            // the same message.
            var response = new InvokeMethodResponse { InvokeResult = new InvokeResult(ExceptionInfo.Create(new InvalidOperationException("boom"))) };
            var receivedResponse = (InvokeMethodResponse)SendAndReceive(response);
            var exception = ExceptionInfo.Resolve(receivedResponse.InvokeResult.Exception);
            Assert.IsType<InvalidOperationException>(exception);
            Assert.Equal("boom", exception.Message);

            // A byte array as return value survives the round trip as well.
            var blobResponse = new InvokeMethodResponse { InvokeResult = new InvokeResult(ParameterCarrier.Create(new byte[] { 9, 8 }), null) };
            var receivedBlob = (InvokeMethodResponse)SendAndReceive(blobResponse);
            Assert.Equal(new byte[] { 9, 8 }, ParameterCarrier.Resolve(receivedBlob.InvokeResult.ReturnValue));
        }

        [Fact]
        public void KnownTypesOfDerivedMembersLetDataContractHelperRoundTrip()
        {
            var holder = new ItemHolder { Item = new CountedItem { Count = 1 }, More = new List<Item> { new CountedItem { Count = 2 } } };

            // Walks the holder's members and list elements and collects CountedItem, the derived
            // type behind the Item-typed members.
            var knownTypes = new KnownTypesAnalyzer().GetKnownTypes(holder);

            Assert.Contains(typeof(CountedItem), knownTypes);
            // An Item has no members to walk, and the analyzer then returns null rather than an
            // empty list.
            Assert.Null(new KnownTypesAnalyzer().GetKnownTypes(new Item()));
            // Serialize and Deserialize both get the known types; without them Serialize throws
            // SerializationException, as the last assert shows.
            string xml = DataContractHelper.Serialize(holder, knownTypes.ToArray());
            var copy = DataContractHelper.Deserialize<ItemHolder>(typeof(ItemHolder), knownTypes.ToArray(), xml);
            Assert.Equal(2, ((CountedItem)copy.More[0]).Count);
            Assert.Throws<SerializationException>(() => DataContractHelper.Serialize(holder));
        }

        [Fact]
        public void KnownTypesOfATreeWithParentLinksAndAnInternalGetter()
        {
            // The child's Parent points back to root, so the graph has a cycle the analyzer must
            // walk through and still finish.
            var root = new Node { Children = new List<Node>(), Hidden = new CountedItem() };
            root.Children.Add(new Node { Parent = root, Children = new List<Node>() });

            var knownTypes = new KnownTypesAnalyzer().GetKnownTypes(root);

            Assert.Contains(typeof(Node), knownTypes);
        }
    }
}
