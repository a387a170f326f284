/*
 * Checks that CustomChildList stores its children in a DtmDataset and loads them back. It also
 * checks that loading stored bytes whose known-types part holds an object the binder does not
 * admit throws SerializationException.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using SydaRio.DtmManager.Custom;
using Telsarel.CANopen.DataTypes.Dtm.Network;
using Xunit;

namespace Telsarel.Dtm.Common.Tests
{
    public class CustomChildListTests
    {
        [Fact]
        public void SavedChildListLoadsBack()
        {
            var dataset = new DtmDataset();
            var tag = Guid.NewGuid();
            var saved = new CustomChildList<CanOpenDeviceAddress, CustomChildDtmInfo<CanOpenDeviceAddress>>(dataset);
            saved.Add(new CustomChildDtmInfo<CanOpenDeviceAddress>(tag, "CH1", new CanOpenDeviceAddress(7), "ACT20C") { SerialNumber = "123" });
            // Writes the list into the dataset; the second list below reads from that same
            // dataset.
            saved.SaveWithTransaction();

            var loaded = new CustomChildList<CanOpenDeviceAddress, CustomChildDtmInfo<CanOpenDeviceAddress>>(dataset);
            loaded.Load();
            var child = loaded.GetChildDtmInfo(tag);

            Assert.Equal("CH1", child.ChannelId);
            Assert.Equal((byte)7, child.DeviceAddress.Address);
            Assert.Equal("ACT20C", child.ProductName);
            Assert.Equal("123", child.SerialNumber);
        }

        [Fact]
        public void LoadRejectsTypesTheBinderDoesNotKnow()
        {
            var dataset = new DtmDataset();
            using (var stream = new MemoryStream())
            {
                // Writes the fields that come before the known-types array by hand, so Load
                // reaches the part the binder checks.
                var writer = new BinaryWriter(stream);
                writer.Write(1);
                writer.Write(Guid.NewGuid().ToByteArray());
                writer.Write(false);
                writer.Write(typeof(CanOpenDeviceAddress).AssemblyQualifiedName);
                writer.Flush();
                // In place of the known-types array: an object of a type the binder does not admit.
                new BinaryFormatter().Serialize(stream, new System.Collections.ArrayList { "x" });
                // Stored under "CustomChildList", the instance-data key that the list loads from.
                dataset.InstanceData.Add("CustomChildList", stream.ToArray());
            }

            var list = new CustomChildList<CanOpenDeviceAddress, CustomChildDtmInfo<CanOpenDeviceAddress>>(dataset);

            // The ArrayList is not a type the binder admits, so Load fails instead of creating it.
            Assert.Throws<SerializationException>(() => list.Load());
        }
    }
}
