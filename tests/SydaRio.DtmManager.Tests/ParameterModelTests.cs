/*
 * Tests for the parameter model, in two layers. The upper layer is an offline dataset with two
 * integer parameters and optional rules. Working copies of it hold changes apart until a commit,
 * and their rules and range checks run inside the copy. The lower layer is the data model: a
 * transaction wrapper that can roll back, a working copy that can create and remove nodes before
 * committing, and a synchronizer whose read access waits while the write lock is held. Each test
 * builds its own model, so no state passes between tests.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Dependencies;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Synchronization;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Transaction;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.WorkingCopy;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Model.Types;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Types.Offline;
using Xunit;

namespace SydaRio.DtmManager.Tests
{
    public class ParameterModelTests
    {
        /// <summary>A DTM's offline dataset: "Limit" drives the maximum of "Speed".</summary>
        private class Dataset : OfflineParameterModel
        {
            /// <summary>
            /// Speed starts at 5 within the range 0 to 100, and Limit starts at 100. Defaults are
            /// applied before any rule is registered, and rules are switched on only at the end. A
            /// rule is registered only for a delegate that is not null, so new Dataset(null) has no
            /// rules at all.
            /// </summary>
            public Dataset(ReferenceAction limitToSpeed, PostValidateAction checkSpeed = null, FilterAction filterSpeed = null)
            {
                var speed = AddIntParameter("Speed", new ResourceToken("Speed"), 5, new ResourceToken("rpm"), true);
                speed.MaximumValue = 100;
                speed.MinimumValue = 0;
                AddIntParameter("Limit", new ResourceToken("Limit"), 100, new ResourceToken("rpm"), true);
                ApplyDefaultValues();
                if (limitToSpeed != null)
                {
                    // Links Limit's Value to Speed's MaximumValue, with the delegate computing the
                    // new value whenever Limit changes.
                    AddReferenceRule("Limit", PropertyIds.Value, "Speed", PropertyIds.MaximumValue, limitToSpeed, null);
                }
                if (checkSpeed != null)
                {
                    // After Limit's Value is set, the delegate runs with Speed as its target and
                    // can change Speed's properties, such as IsValid.
                    AddPostValidation("Limit", PropertyIds.Value, "Speed", checkSpeed, null);
                }
                if (filterSpeed != null)
                {
                    // The delegate's return value replaces Speed's Value as it is read.
                    AddFilter("Speed", PropertyIds.Value, filterSpeed, null);
                }
                EnableRules(EnableRulesFlags.Enable);
            }
        }

        /// <summary>
        /// Works on both a dataset and a working copy because both are IParameterModel. The cast
        /// holds only for the two integer parameters declared above.
        /// </summary>
        private static IntOfflineParameter Get(Parameter.Model.Parameters.Common.IParameterModel model, string id)
        {
            return (IntOfflineParameter)model.ParameterAccess.GetParameter(id);
        }

        [Fact]
        public void WorkingCopyCommitsItsValuesToTheModel()
        {
            // This copy is changed to 7 and disposed without a commit. The dataset still reads 5
            // afterwards, and a second copy can still be created.
            var dataset = new Dataset(null);
            var discarded = dataset.CreateWorkingCopy(WorkingCopyPolicy.PreventChangeIfDirty, ValueSource.Unspecified);
            Get(discarded, "Speed").Value = 7;
            ((IDisposable)discarded).Dispose();
            var workingCopy = dataset.CreateWorkingCopy();

            Get(workingCopy, "Speed").Value = 42;

            // The copy is dirty, but the dataset keeps its default of 5 until CommitChanges pushes
            // 42 into it.
            Assert.True(workingCopy.IsDirty);
            Assert.Equal(5, Get(dataset, "Speed").Value);
            workingCopy.CommitChanges();
            Assert.Equal(42, Get(dataset, "Speed").Value);
        }

        [Fact]
        public void TypedTemplateValidatesTheRange()
        {
            var workingCopy = new Dataset(null).CreateWorkingCopy();

            // 101 is one above the MaximumValue of 100. Setting it does not throw; the fault shows
            // only in AllParametersValid.
            Get(workingCopy, "Speed").Value = 101;

            Assert.False(workingCopy.AllParametersValid());
        }

        [Fact]
        public void ValidationTokenReadsBackOnlyTheArgumentTypesParametersWrite()
        {
            // Serializes a token that carries the given argument and 100, rewinds the stream, and
            // returns the arguments read back. Without the rewind, Deserialize would start reading
            // at the end of the stream.
            Func<object, object[]> roundTrip = arg =>
            {
                var stream = new MemoryStream();
                new ResourceToken(ResourceToken.StandardLibraryModule, "Validation_ValueOutOfRange", arg, 100).Serialize(new BinaryWriter(stream));
                stream.Position = 0;
                return ResourceToken.Deserialize(new BinaryReader(stream)).Args;
            };
            // A TimeSpan argument comes back intact, but a Version argument makes the round trip
            // throw SerializationException.
            Assert.Equal(new object[] { TimeSpan.Zero, 100 }, roundTrip(TimeSpan.Zero));
            Assert.Throws<SerializationException>(() => roundTrip(new Version(1, 0)));
        }

        [Fact]
        public void InvalidValueTypeNamesTheExpectedType()
        {
            var speed = Get(new Dataset(null).CreateWorkingCopy(), "Speed");

            // A string given to an integer parameter is rejected with ArgumentException, and the
            // message names the expected CLR type.
            var exception = Assert.Throws<ArgumentException>(() => speed.SetValue("fast"));

            Assert.Contains("Expected type:  System.Int32", exception.Message);
        }

        [Fact]
        public void ReferenceRuleWritesTheTargetProperty()
        {
            // Copies Limit's current value into the target property, which the rule makes Speed's
            // MaximumValue.
            var dataset = new Dataset((info, sources, target, propertyId, state) =>
                target.SetProperty(propertyId, ((IntOfflineParameter)info.Parameter).Value));
            var workingCopy = dataset.CreateWorkingCopy();

            // The rule fires inside the working copy, so Speed's maximum becomes 10 there without
            // a commit.
            Get(workingCopy, "Limit").Value = 10;

            Assert.Equal(10, Get(workingCopy, "Speed").MaximumValue);
        }

        [Fact]
        public void PostValidationMarksTheTargetInvalid()
        {
            // Speed is valid only while its value is at most Limit's. Limit 1 against Speed 5
            // gives false.
            var dataset = new Dataset(null, (info, sources, target, state) =>
                target.SetProperty(PropertyIds.IsValid, ((IntOfflineParameter)target).Value <= ((IntOfflineParameter)info.Parameter).Value));
            var workingCopy = dataset.CreateWorkingCopy();

            Get(workingCopy, "Limit").Value = 1;

            Assert.False(Get(workingCopy, "Speed").IsValid);
        }

        [Fact]
        public void FilterChangesTheValueRead()
        {
            // The filter multiplies each value read by ten, so the default 5 reads back as 50.
            var dataset = new Dataset(null, null, (target, propertyId, value, state) => (int)value * 10);

            Assert.Equal(50, Get(dataset.CreateWorkingCopy(), "Speed").Value);
        }

        [Fact]
        public void TransactionRollbackRestoresTheValue()
        {
            // The wrapped DataModel gets one string value named "a" directly under the empty root
            // path.
            var model = new TransactionalDataModel<string>(new DataModel());
            var path = model.WriteAccess.CreateValue(PathFactory.EmptyPath(), "a", StorageClass.Dynamic, new StringType(), null);
            model.WriteAccess.SetValue(path, "before");

            // Inside the transaction the new value is already visible, and Rollback brings back
            // the value set before BeginTransaction.
            model.BeginTransaction();
            model.WriteAccess.SetValue(path, "after");
            Assert.Equal("after", model.ReadAccess.GetValue(path));
            model.Rollback();

            Assert.Equal("before", model.ReadAccess.GetValue(path));
        }

        [Fact]
        public void WorkingCopyCreatesAndRemovesElementsBeforeTheCommit()
        {
            var model = new DataModel();
            // Nodes P and Q exist in the model before the working copy is made. Their children are
            // then addressed by index under each node.
            var p = model.WriteAccess.CreateNode(PathFactory.CreatePartial("P"), "node", StorageClass.Dynamic);
            var q = model.WriteAccess.CreateNode(PathFactory.CreatePartial("Q"), "node", StorageClass.Dynamic);
            var p1 = model.WriteAccess.CreateValue(PathFactory.Create(p, (ushort)1), "a", StorageClass.Dynamic, new StringType(), null);
            model.WriteAccess.SetValue(p1, "before");
            var workingCopy = new DataModelWorkingCopy(model);

            // In the copy: add p2, remove p1 and create it again, and add a child under Q before
            // removing Q itself.
            var p2 = workingCopy.WriteAccess.CreateValue(PathFactory.Create(p, (ushort)2), "b", StorageClass.Dynamic, new StringType(), null);
            workingCopy.WriteAccess.SetValue(p2, "new");
            workingCopy.WriteAccess.Remove(p1);
            workingCopy.WriteAccess.CreateValue(p1, "a", StorageClass.Dynamic, new StringType(), null);
            workingCopy.WriteAccess.SetValue(p1, "again");
            workingCopy.WriteAccess.CreateValue(PathFactory.Create(q, (ushort)1), "c", StorageClass.Dynamic, new StringType(), null);
            workingCopy.WriteAccess.Remove(q);

            // Before the commit only the copy shows these edits. The commit then carries the new
            // p2, the recreated p1 and the removal of Q into the model.
            Assert.Equal("new", workingCopy.ReadAccess.GetValue(p2));
            Assert.Equal("again", workingCopy.ReadAccess.GetValue(p1));
            workingCopy.CommitChanges();
            Assert.Equal("new", model.ReadAccess.GetValue(p2));
            Assert.Equal("again", model.ReadAccess.GetValue(p1));
            Assert.False(model.ReadAccess.IsValidPath(q));
        }

        [Fact]
        public void SynchronizerReadWaitsForTheWriteLock()
        {
            // The write lock is taken on the test thread. The read runs on another thread so that
            // it contends with that lock.
            var model = new DataModelSynchronizer(new DataModel());
            var path = model.WriteAccess.CreateValue(PathFactory.EmptyPath(), "a", StorageClass.Dynamic, new StringType(), null);
            model.Lock.ObtainWriteLock(1000);

            var read = Task.Run(() => model.ReadAccess.GetValue(path));

            // The read must still be blocked after 200 ms, and must finish within 2 s once the
            // lock is released.
            Assert.False(read.Wait(200));
            model.Lock.ReleaseWriteLock();
            Assert.True(read.Wait(2000));
        }
    }
}
