/*
 * Builds a fixed list of 83 parameter definitions for a device model in one pass. CreateParameters
 * fills a new array slot by slot with ValueParameterDefinition<T> or EnumParameterDefinition
 * objects and returns that array as the sequence. Each definition carries an Id, an optional Label
 * and Description read from GeneratedResources, a unit string, five flags and a default value.
 * Enum-typed entries take both their allowed entries and their default from members of
 * EnumerationEntries, picking the default by its numeric Value with Single. The method takes no
 * input and keeps no state between calls; each call allocates new definition objects.
 */
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Telsarel.Dtm.Act20cCM.Shared.Resources;
    using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
    using Telsarel.Dtm.Common.BusinessLogic.Model;

    /// <summary>
    /// Marks ParameterModel as tool-produced, so analyzers that honor GeneratedCodeAttribute treat
    /// it as generated code. The class is static and declares no fields, so CreateParameters is the
    /// only thing it offers and every call rebuilds the whole list from scratch.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("T4", "x")]
    public static class ParameterModel
    {
        /// <summary>
        /// Returns the entries in array index order, typed as
        /// IEnumerable&lt;ParameterDefinition&gt;. Every call runs all 83 initializers again,
        /// including each Single lookup and each GeneratedResources property read, so a caller that
        /// needs the list often pays that cost each time unless it keeps the result. If any Single
        /// lookup finds no matching entry or more than one, InvalidOperationException escapes and
        /// the caller gets no partial list.
        /// </summary>
        public static IEnumerable<ParameterDefinition> CreateParameters()
        {
            // The length must be exactly one more than the highest index assigned below, which is
            // 82. Adding an entry at index 83 without raising this to 84 throws
            // IndexOutOfRangeException when the method runs. Raising the length without filling
            // the new slot leaves a null element in the returned sequence, because reference-type
            // array slots start out null.
            ParameterDefinition[] TemplateSharedVariable_0 = new ParameterDefinition[83];
            // Read-only text entry: Readable is on, Editable and Writable are off, it is available
            // offline and its default is an empty string. Indices 1, 4 and 6 repeat exactly this
            // flag set and default, so a change meant for all of them has to be made in each
            // block.
            TemplateSharedVariable_0[0] = new ValueParameterDefinition<string>
            {
                Id = "HardwareVersion",
                Label = GeneratedResources.HardwareVersion_Label,
                Description = GeneratedResources.HardwareVersion_Description,
                Unit = "",
                Editable = false,
                Readable = true,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = ""
            };
            // Same shape as index 0; only the Id and the resource keys differ. Nothing ties the
            // two blocks together, so editing the flags of one leaves the other unchanged.
            TemplateSharedVariable_0[1] = new ValueParameterDefinition<string>
            {
                Id = "SoftwareVersion",
                Label = GeneratedResources.SoftwareVersion_Label,
                Description = GeneratedResources.SoftwareVersion_Description,
                Unit = "",
                Editable = false,
                Readable = true,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = ""
            };
            // Byte-typed, so the literal 2 converts implicitly from int only because it is a
            // constant within 0 to 255; a default such as 300 would not compile. Editable is on
            // while Readable and Writable are both off. The per-item setup entries at indices 18
            // to 24 use the same combination.
            TemplateSharedVariable_0[2] = new ValueParameterDefinition<byte>
            {
                Id = "ModuleAddress",
                Label = GeneratedResources.ModuleAddress_Label,
                Description = GeneratedResources.ModuleAddress_Description,
                Unit = "",
                Editable = true,
                Readable = false,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 2
            };
            // Leaves Label and Description unset. The unlabeled entries at indices 3, 10 to 17,
            // 26, 27, 29, 80 and 82 are exactly the entries with IsAvailableOffline set to false;
            // every labeled entry has it set to true. This one also sets all three access flags,
            // with default 0.
            TemplateSharedVariable_0[3] = new ValueParameterDefinition<uint>
            {
                Id = "RestoreAllFactoryDefaultValues",
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = false,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Same flags and empty default as indices 0, 1 and 6: the value can be read, but this
            // definition allows neither editing nor writing.
            TemplateSharedVariable_0[4] = new ValueParameterDefinition<string>
            {
                Id = "SerialNumber",
                Label = GeneratedResources.SerialNumber_Label,
                Description = GeneratedResources.SerialNumber_Description,
                Unit = "",
                Editable = false,
                Readable = true,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = ""
            };
            // Differs from the other identity strings in one flag. Readable is off here, so
            // Editable, Readable and Writable are all false while IsAvailableOffline stays true.
            // The same all-off pattern appears on the alarm-state and relay-status booleans
            // further down.
            TemplateSharedVariable_0[5] = new ValueParameterDefinition<string>
            {
                Id = "OrderNumber",
                Label = GeneratedResources.OrderNumber_Label,
                Description = GeneratedResources.OrderNumber_Description,
                Unit = "",
                Editable = false,
                Readable = false,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = ""
            };
            // Same read-only pattern and empty default as indices 0, 1 and 4. It is the last of
            // the text entries before DeviceTag.
            TemplateSharedVariable_0[6] = new ValueParameterDefinition<string>
            {
                Id = "DeviceVersionNumber",
                Label = GeneratedResources.DeviceVersionNumber_Label,
                Description = GeneratedResources.DeviceVersionNumber_Description,
                Unit = "",
                Editable = false,
                Readable = true,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = ""
            };
            // The only text entry with all three access flags on and the only string with a
            // non-empty default, the literal "TAGNO". The other string entries, at indices 0, 1,
            // 4, 5 and 6, all default to "".
            TemplateSharedVariable_0[7] = new ValueParameterDefinition<string>
            {
                Id = "DeviceTag",
                Label = GeneratedResources.DeviceTag_Label,
                Description = GeneratedResources.DeviceTag_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = "TAGNO"
            };
            // Unsigned 32-bit value with unit "h", read-only flags and default 0. The
            // connected-device counterpart at index 76 uses the same type and unit but sets
            // Editable and Writable as well.
            TemplateSharedVariable_0[8] = new ValueParameterDefinition<uint>
            {
                Id = "DeviceOperationTime",
                Label = GeneratedResources.DeviceOperationTime_Label,
                Description = GeneratedResources.DeviceOperationTime_Description,
                Unit = "h",
                Editable = false,
                Readable = true,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // The default is taken from the collection read from EnumerationEntries.NE107Status,
            // picking the entry whose Value is 0. If that collection held no entry with Value 0,
            // or two of them, Single would throw and the whole method call would fail. EnumEntries
            // reads the same member again to supply the allowed entries.
            TemplateSharedVariable_0[9] = new EnumParameterDefinition
            {
                Id = "NE107DeviceStatus",
                Label = GeneratedResources.NE107DeviceStatus_Label,
                Description = GeneratedResources.NE107DeviceStatus_Description,
                Unit = "",
                Editable = false,
                Readable = true,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.NE107Status.Single(entry => entry.Value == 0),
                EnumEntries = EnumerationEntries.NE107Status
            };
            // First of seven per-item status entries, at indices 10 to 16, built on
            // NE107PrimDiagStatus. Each one takes the entry with Value 5 as its default. They are
            // unlabeled, not available offline and have every access flag off, in contrast to the
            // combined entry at index 17, which is Readable.
            TemplateSharedVariable_0[10] = new EnumParameterDefinition
            {
                Id = "NE107PrimDiagStatus01OutOfRange",
                Unit = "",
                Editable = false,
                Readable = false,
                Writable = false,
                IsAvailableOffline = false,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.NE107PrimDiagStatus.Single(entry => entry.Value == 5),
                EnumEntries = EnumerationEntries.NE107PrimDiagStatus
            };
            // Same as index 10 except for the Id. Single runs again here over NE107PrimDiagStatus,
            // so each of the seven status entries does its own lookup for Value 5 rather than
            // reusing a result from an earlier entry.
            TemplateSharedVariable_0[11] = new EnumParameterDefinition
            {
                Id = "NE107PrimDiagStatus02SimulationActiveAtAI",
                Unit = "",
                Editable = false,
                Readable = false,
                Writable = false,
                IsAvailableOffline = false,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.NE107PrimDiagStatus.Single(entry => entry.Value == 5),
                EnumEntries = EnumerationEntries.NE107PrimDiagStatus
            };
            // Same as index 10 except for the Id. The two-digit part of each status Id equals the
            // array index minus 9, so index 12 carries 03. This is only a naming pattern; nothing
            // in the method reads or checks it.
            TemplateSharedVariable_0[12] = new EnumParameterDefinition
            {
                Id = "NE107PrimDiagStatus03SimulationActiveAtAO",
                Unit = "",
                Editable = false,
                Readable = false,
                Writable = false,
                IsAvailableOffline = false,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.NE107PrimDiagStatus.Single(entry => entry.Value == 5),
                EnumEntries = EnumerationEntries.NE107PrimDiagStatus
            };
            // Same as index 10 except for the Id. Its setup counterpart is index 21, which carries
            // the same 04 in its Id and defaults to Value 3 of a different collection.
            TemplateSharedVariable_0[13] = new EnumParameterDefinition
            {
                Id = "NE107PrimDiagStatus04SimulationActiveAtRelay",
                Unit = "",
                Editable = false,
                Readable = false,
                Writable = false,
                IsAvailableOffline = false,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.NE107PrimDiagStatus.Single(entry => entry.Value == 5),
                EnumEntries = EnumerationEntries.NE107PrimDiagStatus
            };
            // Same as index 10 except for the Id. The matching setup entry at index 22 is the only
            // setup entry whose default is the entry with Value 4.
            TemplateSharedVariable_0[14] = new EnumParameterDefinition
            {
                Id = "NE107PrimDiagStatus05InternalError",
                Unit = "",
                Editable = false,
                Readable = false,
                Writable = false,
                IsAvailableOffline = false,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.NE107PrimDiagStatus.Single(entry => entry.Value == 5),
                EnumEntries = EnumerationEntries.NE107PrimDiagStatus
            };
            // Same as index 10 except for the Id. The matching setup entry at index 23 defaults to
            // the entry with Value 1, a default it shares with index 24.
            TemplateSharedVariable_0[15] = new EnumParameterDefinition
            {
                Id = "NE107PrimDiagStatus06BusCommDisturbed",
                Unit = "",
                Editable = false,
                Readable = false,
                Writable = false,
                IsAvailableOffline = false,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.NE107PrimDiagStatus.Single(entry => entry.Value == 5),
                EnumEntries = EnumerationEntries.NE107PrimDiagStatus
            };
            // Last of the seven per-item status entries. Neither the status group nor the setup
            // group has an 08 entry, although the combined Ids at indices 17 and 25 end in 01To08.
            TemplateSharedVariable_0[16] = new EnumParameterDefinition
            {
                Id = "NE107PrimDiagStatus07DipSwitchChanged",
                Unit = "",
                Editable = false,
                Readable = false,
                Writable = false,
                IsAvailableOffline = false,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.NE107PrimDiagStatus.Single(entry => entry.Value == 5),
                EnumEntries = EnumerationEntries.NE107PrimDiagStatus
            };
            // Combined status entry. It is typed uint and is Readable, while the seven per-item
            // status entries above are not. Its default is the literal 89478485, written on its
            // own; the method does not compute it from the per-item defaults, so changing one of
            // those leaves this number as it is.
            TemplateSharedVariable_0[17] = new ValueParameterDefinition<uint>
            {
                Id = "NE107PrimDiagStatus01To08",
                Unit = "",
                Editable = false,
                Readable = true,
                Writable = false,
                IsAvailableOffline = false,
                IsDynamic = false,
                DefaultValue = 89478485
            };
            // First per-item setup entry, at indices 18 to 24. These carry labels, are available
            // offline and are Editable, with Readable and Writable off. The default here is the
            // NE107PrimDiagSetup entry with Value 2; no other setup entry uses Value 2.
            TemplateSharedVariable_0[18] = new EnumParameterDefinition
            {
                Id = "NE107PrimDiagSetup01OutOfRange",
                Label = GeneratedResources.NE107PrimDiagSetup01OutOfRange_Label,
                Description = GeneratedResources.NE107PrimDiagSetup01OutOfRange_Description,
                Unit = "",
                Editable = true,
                Readable = false,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.NE107PrimDiagSetup.Single(entry => entry.Value == 2),
                EnumEntries = EnumerationEntries.NE107PrimDiagSetup
            };
            // Defaults to the entry with Value 3, as do indices 20 and 21. Because Single must
            // match exactly one entry, NE107PrimDiagSetup needs one unique entry for each of the
            // values 1, 2, 3 and 4 used across indices 18 to 24, or this method throws.
            TemplateSharedVariable_0[19] = new EnumParameterDefinition
            {
                Id = "NE107PrimDiagSetup02SimulationActiveAtAI",
                Label = GeneratedResources.NE107PrimDiagSetup02SimulationActiveAtAI_Label,
                Description = GeneratedResources.NE107PrimDiagSetup02SimulationActiveAtAI_Description,
                Unit = "",
                Editable = true,
                Readable = false,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.NE107PrimDiagSetup.Single(entry => entry.Value == 3),
                EnumEntries = EnumerationEntries.NE107PrimDiagSetup
            };
            // Same as index 19 except for the Id and resource keys, including the Value 3 default
            // and the Editable-only access flags.
            TemplateSharedVariable_0[20] = new EnumParameterDefinition
            {
                Id = "NE107PrimDiagSetup03SimulationActiveAtAO",
                Label = GeneratedResources.NE107PrimDiagSetup03SimulationActiveAtAO_Label,
                Description = GeneratedResources.NE107PrimDiagSetup03SimulationActiveAtAO_Description,
                Unit = "",
                Editable = true,
                Readable = false,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.NE107PrimDiagSetup.Single(entry => entry.Value == 3),
                EnumEntries = EnumerationEntries.NE107PrimDiagSetup
            };
            // Third of the setup entries defaulting to Value 3. Their status counterparts at
            // indices 11 to 13 all default to Value 5, looked up in a different collection,
            // NE107PrimDiagStatus.
            TemplateSharedVariable_0[21] = new EnumParameterDefinition
            {
                Id = "NE107PrimDiagSetup04SimulationActiveAtRelay",
                Label = GeneratedResources.NE107PrimDiagSetup04SimulationActiveAtRelay_Label,
                Description = GeneratedResources.NE107PrimDiagSetup04SimulationActiveAtRelay_Description,
                Unit = "",
                Editable = true,
                Readable = false,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.NE107PrimDiagSetup.Single(entry => entry.Value == 3),
                EnumEntries = EnumerationEntries.NE107PrimDiagSetup
            };
            // Defaults to the NE107PrimDiagSetup entry with Value 4. It is the only setup entry
            // using that value, so removing Value 4 from that collection would make this lookup
            // throw.
            TemplateSharedVariable_0[22] = new EnumParameterDefinition
            {
                Id = "NE107PrimDiagSetup05InternalError",
                Label = GeneratedResources.NE107PrimDiagSetup05InternalError_Label,
                Description = GeneratedResources.NE107PrimDiagSetup05InternalError_Description,
                Unit = "",
                Editable = true,
                Readable = false,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.NE107PrimDiagSetup.Single(entry => entry.Value == 4),
                EnumEntries = EnumerationEntries.NE107PrimDiagSetup
            };
            // Defaults to the entry with Value 1, shared with index 24. Together with indices 18
            // to 22, this puts the per-item setup defaults at 2, 3, 3, 3, 4, 1 and 1.
            TemplateSharedVariable_0[23] = new EnumParameterDefinition
            {
                Id = "NE107PrimDiagSetup06BusCommDisturbed",
                Label = GeneratedResources.NE107PrimDiagSetup06BusCommDisturbed_Label,
                Description = GeneratedResources.NE107PrimDiagSetup06BusCommDisturbed_Description,
                Unit = "",
                Editable = true,
                Readable = false,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.NE107PrimDiagSetup.Single(entry => entry.Value == 1),
                EnumEntries = EnumerationEntries.NE107PrimDiagSetup
            };
            // Last per-item setup entry, with the same Value 1 default and flags as index 23. The
            // combined setup entry follows it directly.
            TemplateSharedVariable_0[24] = new EnumParameterDefinition
            {
                Id = "NE107PrimDiagSetup07DipSwitchChanged",
                Label = GeneratedResources.NE107PrimDiagSetup07DipSwitchChanged_Label,
                Description = GeneratedResources.NE107PrimDiagSetup07DipSwitchChanged_Description,
                Unit = "",
                Editable = true,
                Readable = false,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.NE107PrimDiagSetup.Single(entry => entry.Value == 1),
                EnumEntries = EnumerationEntries.NE107PrimDiagSetup
            };
            // Combined setup entry. Unlike the per-item setup entries it is Readable and Writable
            // as well as Editable. Its default, the literal 18101042, is set on its own here and
            // is not derived from the defaults chosen at indices 18 to 24.
            TemplateSharedVariable_0[25] = new ValueParameterDefinition<uint>
            {
                Id = "NE107PrimDiagSetup01To08",
                Label = GeneratedResources.NE107PrimDiagSetup01To08_Label,
                Description = GeneratedResources.NE107PrimDiagSetup01To08_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 18101042
            };
            // Byte-typed status value with read-only flags, no label, not available offline and
            // default 0. It is one of only three byte entries, together with indices 2 and 27.
            TemplateSharedVariable_0[26] = new ValueParameterDefinition<byte>
            {
                Id = "AlarmAndRelayStatus",
                Unit = "",
                Editable = false,
                Readable = true,
                Writable = false,
                IsAvailableOffline = false,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Byte-typed entry with all three access flags on, yet unlabeled and not available
            // offline, which matches the pattern of the other unlabeled entries. Its default is 0.
            TemplateSharedVariable_0[27] = new ValueParameterDefinition<byte>
            {
                Id = "ConditionMonitoringResets",
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = false,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Signed int with unit "A" and read-only flags. The simulation value at index 33 uses
            // the same type and unit, so either can hold the same range of numbers.
            TemplateSharedVariable_0[28] = new ValueParameterDefinition<int>
            {
                Id = "AIValue",
                Label = GeneratedResources.AIValue_Label,
                Description = GeneratedResources.AIValue_Description,
                Unit = "A",
                Editable = false,
                Readable = true,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Unsigned value with every access flag off, no label and IsAvailableOffline set to
            // false, the same as the per-item status entries. Its default is 0.
            TemplateSharedVariable_0[29] = new ValueParameterDefinition<uint>
            {
                Id = "AIState",
                Unit = "",
                Editable = false,
                Readable = false,
                Writable = false,
                IsAvailableOffline = false,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Fully editable, readable and writable enum. Its default is the AIRanges entry with
            // Value 0, so AIRanges must hold exactly one entry with that value.
            TemplateSharedVariable_0[30] = new EnumParameterDefinition
            {
                Id = "AIRange",
                Label = GeneratedResources.AIRange_Label,
                Description = GeneratedResources.AIRange_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.AIRanges.Single(entry => entry.Value == 0),
                EnumEntries = EnumerationEntries.AIRanges
            };
            // Same flags as index 30. Its default is the AIMeasuringMethods entry with Value 0,
            // found by Single in the same way.
            TemplateSharedVariable_0[31] = new EnumParameterDefinition
            {
                Id = "AIMeasuringMethod",
                Label = GeneratedResources.AIMeasuringMethod_Label,
                Description = GeneratedResources.AIMeasuringMethod_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.AIMeasuringMethods.Single(entry => entry.Value == 0),
                EnumEntries = EnumerationEntries.AIMeasuringMethods
            };
            // Boolean that defaults to false and has all access flags on. It is followed by its
            // value entry at index 33; the relay and output simulations at indices 35 to 36 and 42
            // to 43 use the same pair layout.
            TemplateSharedVariable_0[32] = new ValueParameterDefinition<bool>
            {
                Id = "AISimulationActive",
                Label = GeneratedResources.AISimulationActive_Label,
                Description = GeneratedResources.AISimulationActive_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = false
            };
            // Int with unit "A" and default 0, writable, unlike the read-only measured value at
            // index 28, which has the same type and unit.
            TemplateSharedVariable_0[33] = new ValueParameterDefinition<int>
            {
                Id = "AISimulationValue",
                Label = GeneratedResources.AISimulationValue_Label,
                Description = GeneratedResources.AISimulationValue_Description,
                Unit = "A",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Boolean that defaults to true, with labels and offline availability but every access
            // flag off. The four alarm-state booleans at indices 45, 53, 60 and 67 use this same
            // flag combination and default.
            TemplateSharedVariable_0[34] = new ValueParameterDefinition<bool>
            {
                Id = "RelayStatus",
                Label = GeneratedResources.RelayStatus_Label,
                Description = GeneratedResources.RelayStatus_Description,
                Unit = "",
                Editable = false,
                Readable = false,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = true
            };
            // Boolean that defaults to false with all access flags on, matching the other
            // simulation-active flags at indices 32 and 42.
            TemplateSharedVariable_0[35] = new ValueParameterDefinition<bool>
            {
                Id = "RelaySimulationActive",
                Label = GeneratedResources.RelaySimulationActive_Label,
                Description = GeneratedResources.RelaySimulationActive_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = false
            };
            // Boolean simulation value that defaults to true. The analog simulation values at
            // indices 33 and 43 are ints that default to 0 instead.
            TemplateSharedVariable_0[36] = new ValueParameterDefinition<bool>
            {
                Id = "RelaySimulationValue",
                Label = GeneratedResources.RelaySimulationValue_Label,
                Description = GeneratedResources.RelaySimulationValue_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = true
            };
            // Fully accessible enum whose default is the RelayModes entry with Value 0.
            TemplateSharedVariable_0[37] = new EnumParameterDefinition
            {
                Id = "RelayMode",
                Label = GeneratedResources.RelayMode_Label,
                Description = GeneratedResources.RelayMode_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.RelayModes.Single(entry => entry.Value == 0),
                EnumEntries = EnumerationEntries.RelayModes
            };
            // Read-only int with default 0. Unlike the "A"-unit analog input entries, its Unit is
            // an empty string, as are the units of the other output entries at indices 40 and 43.
            TemplateSharedVariable_0[38] = new ValueParameterDefinition<int>
            {
                Id = "AOValue",
                Label = GeneratedResources.AOValue_Label,
                Description = GeneratedResources.AOValue_Description,
                Unit = "",
                Editable = false,
                Readable = true,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Default is the AOFaultBehaviors entry with Value 1, while the other range and mode
            // enums from index 30 onward default to Value 0. If that collection had no entry with
            // Value 1, Single would throw.
            TemplateSharedVariable_0[39] = new EnumParameterDefinition
            {
                Id = "AOFaultBehavior",
                Label = GeneratedResources.AOFaultBehavior_Label,
                Description = GeneratedResources.AOFaultBehavior_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.AOFaultBehaviors.Single(entry => entry.Value == 1),
                EnumEntries = EnumerationEntries.AOFaultBehaviors
            };
            // Writable int that defaults to 0 and has an empty unit, like the other output values.
            TemplateSharedVariable_0[40] = new ValueParameterDefinition<int>
            {
                Id = "AOSubstituteValue",
                Label = GeneratedResources.AOSubstituteValue_Label,
                Description = GeneratedResources.AOSubstituteValue_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Default is the AORanges entry with Value 0. All access flags are on, as on the input
            // range at index 30.
            TemplateSharedVariable_0[41] = new EnumParameterDefinition
            {
                Id = "AORange",
                Label = GeneratedResources.AORange_Label,
                Description = GeneratedResources.AORange_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.AORanges.Single(entry => entry.Value == 0),
                EnumEntries = EnumerationEntries.AORanges
            };
            // Output simulation flag; it defaults to false like the input and relay simulation
            // flags.
            TemplateSharedVariable_0[42] = new ValueParameterDefinition<bool>
            {
                Id = "AOSimulationActive",
                Label = GeneratedResources.AOSimulationActive_Label,
                Description = GeneratedResources.AOSimulationActive_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = false
            };
            // Output simulation value, an int that defaults to 0 with an empty unit, unlike the
            // "A" unit of the input simulation value at index 33.
            TemplateSharedVariable_0[43] = new ValueParameterDefinition<int>
            {
                Id = "AOSimulationValue",
                Label = GeneratedResources.AOSimulationValue_Label,
                Description = GeneratedResources.AOSimulationValue_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Default is the TransferFunctionTypes entry with Value 0; the entry is fully
            // editable, readable and writable.
            TemplateSharedVariable_0[44] = new EnumParameterDefinition
            {
                Id = "TransferFunction",
                Label = GeneratedResources.TransferFunction_Label,
                Description = GeneratedResources.TransferFunction_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.TransferFunctionTypes.Single(entry => entry.Value == 0),
                EnumEntries = EnumerationEntries.TransferFunctionTypes
            };
            // Start of the HighHigh group at indices 45 to 52, with the max-value entry at index
            // 47 placed inside it. The state boolean defaults to true and has every access flag
            // off.
            TemplateSharedVariable_0[45] = new ValueParameterDefinition<bool>
            {
                Id = "HighHighAlarmState",
                Label = GeneratedResources.HighHighAlarmState_Label,
                Description = GeneratedResources.HighHighAlarmState_Description,
                Unit = "",
                Editable = false,
                Readable = false,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = true
            };
            // Unsigned count that defaults to 0 and is editable and writable. The counts at
            // indices 54, 61 and 68 are defined the same way.
            TemplateSharedVariable_0[46] = new ValueParameterDefinition<uint>
            {
                Id = "HighHighLimitAlarmsCount",
                Label = GeneratedResources.HighHighLimitAlarmsCount_Label,
                Description = GeneratedResources.HighHighLimitAlarmsCount_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Read-only int with unit "A". It sits inside the HighHigh group, while its
            // counterpart LimitAlarmMinValue sits inside the LowLow group at index 69.
            TemplateSharedVariable_0[47] = new ValueParameterDefinition<int>
            {
                Id = "LimitAlarmMaxValue",
                Label = GeneratedResources.LimitAlarmMaxValue_Label,
                Description = GeneratedResources.LimitAlarmMaxValue_Description,
                Unit = "A",
                Editable = false,
                Readable = true,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Defaults to 32767, the same literal as the High level at index 55; the Low and
            // LowLow levels default to 0. The type is int, so larger values fit, and no tighter
            // range is enforced in this method.
            TemplateSharedVariable_0[48] = new ValueParameterDefinition<int>
            {
                Id = "HighHighLimitAlarmLevel",
                Label = GeneratedResources.HighHighLimitAlarmLevel_Label,
                Description = GeneratedResources.HighHighLimitAlarmLevel_Description,
                Unit = "A",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 32767
            };
            // Hysteresis default of 2765 with unit "%". The same literal appears at indices 56,
            // 63, 71 and 79. This method stores the integer as it is and applies no scaling.
            TemplateSharedVariable_0[49] = new ValueParameterDefinition<int>
            {
                Id = "HighHighLimitAlarmHysteresis",
                Label = GeneratedResources.HighHighLimitAlarmHysteresis_Label,
                Description = GeneratedResources.HighHighLimitAlarmHysteresis_Description,
                Unit = "%",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 2765
            };
            // On-delay in seconds, int, default 0. The three other alarm groups repeat it at
            // indices 57, 64 and 72.
            TemplateSharedVariable_0[50] = new ValueParameterDefinition<int>
            {
                Id = "HighHighLimitAlarmOnDelay",
                Label = GeneratedResources.HighHighLimitAlarmOnDelay_Label,
                Description = GeneratedResources.HighHighLimitAlarmOnDelay_Description,
                Unit = "s",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Off-delay in seconds, int, default 0. It matches the on-delay in type, unit and
            // flags.
            TemplateSharedVariable_0[51] = new ValueParameterDefinition<int>
            {
                Id = "HighHighLimitAlarmOffDelay",
                Label = GeneratedResources.HighHighLimitAlarmOffDelay_Label,
                Description = GeneratedResources.HighHighLimitAlarmOffDelay_Description,
                Unit = "s",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Boolean that defaults to false and closes the HighHigh group. Each of the four alarm
            // groups ends with a relay-enable flag defined the same way.
            TemplateSharedVariable_0[52] = new ValueParameterDefinition<bool>
            {
                Id = "HighHighLimitAlarmRelayEnable",
                Label = GeneratedResources.HighHighLimitAlarmRelayEnable_Label,
                Description = GeneratedResources.HighHighLimitAlarmRelayEnable_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = false
            };
            // Start of the High group at indices 53 to 59. It repeats the HighHigh layout field
            // for field but has no max or min value entry of its own.
            TemplateSharedVariable_0[53] = new ValueParameterDefinition<bool>
            {
                Id = "HighAlarmState",
                Label = GeneratedResources.HighAlarmState_Label,
                Description = GeneratedResources.HighAlarmState_Description,
                Unit = "",
                Editable = false,
                Readable = false,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = true
            };
            // Unsigned count, default 0, with the same flags as the HighHigh count at index 46.
            TemplateSharedVariable_0[54] = new ValueParameterDefinition<uint>
            {
                Id = "HighLimitAlarmsCount",
                Label = GeneratedResources.HighLimitAlarmsCount_Label,
                Description = GeneratedResources.HighLimitAlarmsCount_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Level default of 32767, the same as the HighHigh level. The two upper groups
            // therefore start out with identical thresholds.
            TemplateSharedVariable_0[55] = new ValueParameterDefinition<int>
            {
                Id = "HighLimitAlarmLevel",
                Label = GeneratedResources.HighLimitAlarmLevel_Label,
                Description = GeneratedResources.HighLimitAlarmLevel_Description,
                Unit = "A",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 32767
            };
            // Same hysteresis literal, 2765, and the same "%" unit as the other alarm groups.
            TemplateSharedVariable_0[56] = new ValueParameterDefinition<int>
            {
                Id = "HighLimitAlarmHysteresis",
                Label = GeneratedResources.HighLimitAlarmHysteresis_Label,
                Description = GeneratedResources.HighLimitAlarmHysteresis_Description,
                Unit = "%",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 2765
            };
            // On-delay for the High group: int, seconds, default 0.
            TemplateSharedVariable_0[57] = new ValueParameterDefinition<int>
            {
                Id = "HighLimitAlarmOnDelay",
                Label = GeneratedResources.HighLimitAlarmOnDelay_Label,
                Description = GeneratedResources.HighLimitAlarmOnDelay_Description,
                Unit = "s",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Off-delay for the High group: int, seconds, default 0.
            TemplateSharedVariable_0[58] = new ValueParameterDefinition<int>
            {
                Id = "HighLimitAlarmOffDelay",
                Label = GeneratedResources.HighLimitAlarmOffDelay_Label,
                Description = GeneratedResources.HighLimitAlarmOffDelay_Description,
                Unit = "s",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Relay-enable flag for the High group; it defaults to false.
            TemplateSharedVariable_0[59] = new ValueParameterDefinition<bool>
            {
                Id = "HighLimitAlarmRelayEnable",
                Label = GeneratedResources.HighLimitAlarmRelayEnable_Label,
                Description = GeneratedResources.HighLimitAlarmRelayEnable_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = false
            };
            // Start of the Low group at indices 60 to 66. The state boolean defaults to true with
            // all access flags off, as in the two upper groups.
            TemplateSharedVariable_0[60] = new ValueParameterDefinition<bool>
            {
                Id = "LowAlarmState",
                Label = GeneratedResources.LowAlarmState_Label,
                Description = GeneratedResources.LowAlarmState_Description,
                Unit = "",
                Editable = false,
                Readable = false,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = true
            };
            // Unsigned count for the Low group, default 0, editable and writable.
            TemplateSharedVariable_0[61] = new ValueParameterDefinition<uint>
            {
                Id = "LowLimitAlarmsCount",
                Label = GeneratedResources.LowLimitAlarmsCount_Label,
                Description = GeneratedResources.LowLimitAlarmsCount_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Defaults to 0, unlike the 32767 default of the two upper groups. With the defaults
            // unchanged, the Low level therefore lies below the High level.
            TemplateSharedVariable_0[62] = new ValueParameterDefinition<int>
            {
                Id = "LowLimitAlarmLevel",
                Label = GeneratedResources.LowLimitAlarmLevel_Label,
                Description = GeneratedResources.LowLimitAlarmLevel_Description,
                Unit = "A",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Hysteresis of 2765 with unit "%", the same value used by every alarm group.
            TemplateSharedVariable_0[63] = new ValueParameterDefinition<int>
            {
                Id = "LowLimitAlarmHysteresis",
                Label = GeneratedResources.LowLimitAlarmHysteresis_Label,
                Description = GeneratedResources.LowLimitAlarmHysteresis_Description,
                Unit = "%",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 2765
            };
            // On-delay for the Low group: int, seconds, default 0.
            TemplateSharedVariable_0[64] = new ValueParameterDefinition<int>
            {
                Id = "LowLimitAlarmOnDelay",
                Label = GeneratedResources.LowLimitAlarmOnDelay_Label,
                Description = GeneratedResources.LowLimitAlarmOnDelay_Description,
                Unit = "s",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Off-delay for the Low group: int, seconds, default 0.
            TemplateSharedVariable_0[65] = new ValueParameterDefinition<int>
            {
                Id = "LowLimitAlarmOffDelay",
                Label = GeneratedResources.LowLimitAlarmOffDelay_Label,
                Description = GeneratedResources.LowLimitAlarmOffDelay_Description,
                Unit = "s",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Relay-enable flag for the Low group; it defaults to false.
            TemplateSharedVariable_0[66] = new ValueParameterDefinition<bool>
            {
                Id = "LowLimitAlarmRelayEnable",
                Label = GeneratedResources.LowLimitAlarmRelayEnable_Label,
                Description = GeneratedResources.LowLimitAlarmRelayEnable_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = false
            };
            // Start of the LowLow group, which spans indices 67 to 74 and includes the min-value
            // entry at index 69. The state boolean defaults to true with all access flags off.
            TemplateSharedVariable_0[67] = new ValueParameterDefinition<bool>
            {
                Id = "LowLowAlarmState",
                Label = GeneratedResources.LowLowAlarmState_Label,
                Description = GeneratedResources.LowLowAlarmState_Description,
                Unit = "",
                Editable = false,
                Readable = false,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = true
            };
            // Unsigned count for the LowLow group, default 0.
            TemplateSharedVariable_0[68] = new ValueParameterDefinition<uint>
            {
                Id = "LowLowLimitAlarmsCount",
                Label = GeneratedResources.LowLowLimitAlarmsCount_Label,
                Description = GeneratedResources.LowLowLimitAlarmsCount_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Read-only int with unit "A", the counterpart of LimitAlarmMaxValue at index 47. Its
            // position inside the LowLow group mirrors where that entry sits inside the HighHigh
            // group.
            TemplateSharedVariable_0[69] = new ValueParameterDefinition<int>
            {
                Id = "LimitAlarmMinValue",
                Label = GeneratedResources.LimitAlarmMinValue_Label,
                Description = GeneratedResources.LimitAlarmMinValue_Description,
                Unit = "A",
                Editable = false,
                Readable = true,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Level default of 0, the same as the Low level at index 62.
            TemplateSharedVariable_0[70] = new ValueParameterDefinition<int>
            {
                Id = "LowLowLimitAlarmLevel",
                Label = GeneratedResources.LowLowLimitAlarmLevel_Label,
                Description = GeneratedResources.LowLowLimitAlarmLevel_Description,
                Unit = "A",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Hysteresis of 2765 with unit "%", repeated unchanged from the other three alarm
            // groups.
            TemplateSharedVariable_0[71] = new ValueParameterDefinition<int>
            {
                Id = "LowLowLimitAlarmHysteresis",
                Label = GeneratedResources.LowLowLimitAlarmHysteresis_Label,
                Description = GeneratedResources.LowLowLimitAlarmHysteresis_Description,
                Unit = "%",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 2765
            };
            // On-delay for the LowLow group: int, seconds, default 0.
            TemplateSharedVariable_0[72] = new ValueParameterDefinition<int>
            {
                Id = "LowLowLimitAlarmOnDelay",
                Label = GeneratedResources.LowLowLimitAlarmOnDelay_Label,
                Description = GeneratedResources.LowLowLimitAlarmOnDelay_Description,
                Unit = "s",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Off-delay for the LowLow group: int, seconds, default 0.
            TemplateSharedVariable_0[73] = new ValueParameterDefinition<int>
            {
                Id = "LowLowLimitAlarmOffDelay",
                Label = GeneratedResources.LowLowLimitAlarmOffDelay_Label,
                Description = GeneratedResources.LowLowLimitAlarmOffDelay_Description,
                Unit = "s",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Relay-enable flag for the LowLow group. It defaults to false and closes the alarm
            // blocks.
            TemplateSharedVariable_0[74] = new ValueParameterDefinition<bool>
            {
                Id = "LowLowLimitAlarmRelayEnable",
                Label = GeneratedResources.LowLowLimitAlarmRelayEnable_Label,
                Description = GeneratedResources.LowLowLimitAlarmRelayEnable_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = false
            };
            // Read-only enum whose default is the OperationStates entry with Value 0.
            TemplateSharedVariable_0[75] = new EnumParameterDefinition
            {
                Id = "ConnectedDeviceOperationState",
                Label = GeneratedResources.ConnectedDeviceOperationState_Label,
                Description = GeneratedResources.ConnectedDeviceOperationState_Description,
                Unit = "",
                Editable = false,
                Readable = true,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = EnumerationEntries.OperationStates.Single(entry => entry.Value == 0),
                EnumEntries = EnumerationEntries.OperationStates
            };
            // Unsigned hour counter with unit "h". It is editable and writable, unlike the
            // read-only DeviceOperationTime at index 8.
            TemplateSharedVariable_0[76] = new ValueParameterDefinition<uint>
            {
                Id = "ConnectedDeviceOperationTime",
                Label = GeneratedResources.ConnectedDeviceOperationTime_Label,
                Description = GeneratedResources.ConnectedDeviceOperationTime_Description,
                Unit = "h",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Unsigned count that defaults to 0, with the same access flags as the operation time
            // just above.
            TemplateSharedVariable_0[77] = new ValueParameterDefinition<uint>
            {
                Id = "ConnectedDeviceStartsCount",
                Label = GeneratedResources.ConnectedDeviceStartsCount_Label,
                Description = GeneratedResources.ConnectedDeviceStartsCount_Description,
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Int threshold with unit "A" and default 27648, which is below the 32767 default of
            // the High and HighHigh levels and above the 0 default of the Low and LowLow levels.
            TemplateSharedVariable_0[78] = new ValueParameterDefinition<int>
            {
                Id = "AIThresholdValue",
                Label = GeneratedResources.AIThresholdValue_Label,
                Description = GeneratedResources.AIThresholdValue_Description,
                Unit = "A",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 27648
            };
            // Hysteresis with unit "%" and default 2765, the same literal used by all four alarm
            // groups.
            TemplateSharedVariable_0[79] = new ValueParameterDefinition<int>
            {
                Id = "AIThresholdHysteresis",
                Label = GeneratedResources.AIThresholdHysteresis_Label,
                Description = GeneratedResources.AIThresholdHysteresis_Description,
                Unit = "%",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 2765
            };
            // Unlabeled, read-only unsigned value that is not available offline and defaults to 0.
            TemplateSharedVariable_0[80] = new ValueParameterDefinition<uint>
            {
                Id = "CommunicationParameterHash",
                Unit = "",
                Editable = false,
                Readable = true,
                Writable = false,
                IsAvailableOffline = false,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Same type, access flags and default as index 80, but it carries a label and is
            // available offline. This fits the rule that only the unlabeled entries are
            // unavailable offline.
            TemplateSharedVariable_0[81] = new ValueParameterDefinition<uint>
            {
                Id = "ApplicationParameterHash",
                Label = GeneratedResources.ApplicationParameterHash_Label,
                Description = GeneratedResources.ApplicationParameterHash_Description,
                Unit = "",
                Editable = false,
                Readable = true,
                Writable = false,
                IsAvailableOffline = true,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Last slot, index 82, which is why the array length is 83. It is unlabeled and not
            // available offline but has all three access flags on, with default 0.
            TemplateSharedVariable_0[82] = new ValueParameterDefinition<uint>
            {
                Id = "LockDevice",
                Unit = "",
                Editable = true,
                Readable = true,
                Writable = true,
                IsAvailableOffline = false,
                IsDynamic = false,
                DefaultValue = 0
            };
            // Returns the array itself without copying it. The declared return type hides the
            // array, but the object is still a ParameterDefinition[], so a caller that casts it
            // back can replace elements. IsDynamic is false in every entry built above.
            return TemplateSharedVariable_0;
        }
    }
}
