/*
 * Keeps a named subset of the parameter model and exposes it through a filtered data model. The
 * ids in the group's list and the property filters it collects feed two rules. Those rules are
 * layered on top of the model-wide rules whenever ParameterAccess or a working copy builds its
 * data model. AddParameter links a parameter to the group, and AddPropertyAccessFilter narrows
 * property access inside the group only. Load and Save keep the offline parameters whose primary
 * group is this one in the dataset's instance data. The entry's key is the group id, and each
 * record is a length-prefixed id followed by the length-prefixed serialized parameter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fdt.Frame.Storage;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Dependencies;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.Parameter.Types.Offline;

namespace SydaRio.DtmManager.Parameter.Model.ParameterGroups
{
  internal class ParameterGroupImpl : ParameterModelBase, IParameterGroup
  {
    public static readonly Guid DefaultGroupId = new Guid("{52A1201C-2DD9-4B0A-9D29-A43CBE0AB023}");

    /// <summary>
    /// The same list object is handed to ParameterGroupFilterRule, so ids added later through
    /// AddParameter widen what the group exposes without rebuilding any rule.
    /// </summary>
    private readonly List<string> _parameterIDs;
    /// <summary>
    /// Shared with the FilterRule built in the constructor, so entries added by
    /// AddPropertyAccessFilter after construction take effect in that rule.
    /// </summary>
    private readonly List<FilterRuleInfo> _filterRuleInfos;
    /// <summary>
    /// Model-wide rules passed in by the caller; _groupRules holds only this group's two rules and
    /// is always applied above them.
    /// </summary>
    private readonly RulesCollection _rules;
    private readonly RulesCollection _groupRules;

    internal ParameterGroupImpl(ParameterModelBase parameterModel, RulesCollection rules, Guid id) : base(parameterModel)
    {
      Id = id;
      _rules = rules;

      _parameterIDs = new List<string>();
      _filterRuleInfos = new List<FilterRuleInfo>();

      var filterRule = new ParameterGroupFilterRule(_parameterIDs);
      var paramGroupRule = new FilterRule(parameterModel.TypeContext, _filterRuleInfos, 100, true);

      _groupRules = new RulesCollection
      {
        filterRule,
        paramGroupRule
      };

      ChildGroups = new List<IParameterGroup>();
      Label = new ResourceToken(string.Empty);
    }

    protected override IDataModel CreateParameterAccessDataModel()
    {
      // Layering order: base data model, then the model-wide rules, then the group rules, so group
      // filtering sees operations after the shared rules have been applied.
      return new DataModelWorkflow(new DataModelWorkflow(BaseDataModel, _rules), _groupRules);
    }

    protected override Predicate<ElementPath> GetWorkingCopyDirtyCheck()
    {
      // The group edits the base model directly and keeps no pending changes, so every path is
      // reported clean; working copies supply a real dirty check.
      return path => false;
    }

    internal RulesCollection Rules { get { return _rules; } }
    internal RulesCollection GroupRules { get { return _groupRules; } }

    public Guid Id { get; private set; }

    public ResourceToken Label { get; set; }

    public IList<IParameterGroup> ChildGroups { get; private set; }

    public IList<string> ParameterIds { get { return _parameterIDs; } }

    /// <summary>
    /// Restricts every path-based operation to elements whose top-level id is in the group's id
    /// list.
    /// </summary>
    internal class ParameterGroupFilterRule : IRule
    {
      private readonly IEnumerable<string> _parameterIDs;

      public ParameterGroupFilterRule(IEnumerable<string> parameterIDs)
      {
        _parameterIDs = parameterIDs;
      }

      public int Precedence
      {
        // Returns the lowest possible int value as this rule's precedence.
        get { return int.MinValue; }
      }

      public bool EnableRules
      {
        get { return false; }
      }

      public bool Matches(IOperation operation)
      {
        // Applies only to operations that have not yet run.
        return !operation.IsRun;
      }

      public void Execute(IOperation operation, IDataModel dataModel)
      {
        // A direct access to an element outside the group fails with KeyNotFoundException instead
        // of reaching the data model.
        var operationWithPath = operation as IOperationWithPath;
        if ((operationWithPath != null) && !IsValidPath(operationWithPath.Path))
          throw new KeyNotFoundException("No Element at Path: " + operationWithPath.Path);

        var operationWithAction = operation as IOperationWithAction;
        if (operationWithAction != null)
        {
          PathAction originalAction = operationWithAction.PathAction;
          // Enumerations are not rejected; their callback is wrapped so paths outside the group
          // are silently skipped.
          operationWithAction.PathAction = path =>
          {
            if (IsValidPath(path))
              originalAction(path);
          };
        }
      }

      private bool IsValidPath(ElementPath path)
      {
        ElementPath temp = path;
        // Climbs to the topmost element below the empty root; for a path A/B/C this yields A,
        // whose id is the parameter name.
        while (!temp.Parent.IsEmptyPath)
        {
          temp = temp.Parent;
        }

        // A root id that is not a string can never match, so such paths count as outside the
        // group.
        var parameterName = temp.Id as string;
        return (parameterName != null) && _parameterIDs.Any(id => id == parameterName);
      }
    }

    public void AddParameter(string parameterId, bool isPrimaryGroup)
    {
      // Duplicates are rejected, so each id appears at most once in the list.
      if (_parameterIDs.Any(id => id == parameterId))
        throw new ArgumentException(string.Format("A parameter with id {0} already exists in this parameter group.", parameterId), "parameterId");

      // The id goes into the list before the lookup, because the lookup reads through this group's
      // own data model, which includes the filter over this list.
      _parameterIDs.Add(parameterId);

      var parameter = ParameterAccess.AllParameters.FirstOrDefault(it => it.Id == parameterId) as ParameterCore;
      
      if (parameter == null)
        throw new ArgumentException(string.Format("The parameter with id {0} does not exist in the parameter model.", parameterId), "parameterId");

      // Links the parameter back to this group, marking it as primary or secondary.
      parameter.AssignGroup(this, isPrimaryGroup);
    }

    public IWorkingCopy CreateWorkingCopy()
    {
      return CreateWorkingCopy(WorkingCopyPolicy.DoNothing);
    }

    public IWorkingCopy CreateWorkingCopy(WorkingCopyPolicy policy)
    {
      return new ParameterGroupWorkingCopy(this, _rules, _groupRules, policy);
    }

    public void Load(IDataset dataset)
    {
      // Instance data is keyed by the group id string, the same key Save writes.
      string key = Id.ToString();
      if (dataset.InstanceData.ContainsKey(key))
      {
        using (var stream = new MemoryStream(dataset.InstanceData[key].ReadData(), false))
        {
          // Each record is a 4-byte id length, the UTF-16 id bytes, a 4-byte data length and the
          // parameter data; the loop ends at the first short read or invalid length, keeping
          // records already applied.
          while (true)
          {
            var idLengthBytes = new byte[4];
            if (stream.Read(idLengthBytes, 0, idLengthBytes.Length) < idLengthBytes.Length)
              break;


            int idLength = BitConverter.ToInt32(idLengthBytes, 0);
            // A negative length or one longer than the bytes left marks corrupt or truncated data,
            // and reading stops.
            if (idLength < 0 || idLength > stream.Length - stream.Position)
              break;

            var idBytes = new byte[idLength];
            if (stream.Read(idBytes, 0, idBytes.Length) < idBytes.Length)
              break;

            string id = System.Text.Encoding.Unicode.GetString(idBytes);

            var paramLengthBytes = new byte[4];
            if (stream.Read(paramLengthBytes, 0, paramLengthBytes.Length) < paramLengthBytes.Length)
              break;

            int paramLength = BitConverter.ToInt32(paramLengthBytes, 0);
            if (paramLength < 0 || paramLength > stream.Length - stream.Position)
              break;

            var paramBytes = new byte[paramLength];
            if (stream.Read(paramBytes, 0, paramBytes.Length) < paramBytes.Length)
              break;

            // Records whose id is unknown, or whose parameter is not an OfflineParameter, are
            // consumed but ignored.
            var offlineParam = ParameterAccess.AllParameters.FirstOrDefault(it => it.Id == id) as OfflineParameter;
            if (offlineParam != null)
            {
              offlineParam.Deserialize(paramBytes);
            }
          }
        }        
      }
    }

    public void Save(IDataset dataset)
    {
      string key = Id.ToString();

      using (var stream = new MemoryStream())
      {
        // Only offline parameters whose primary group is this one are written, so a parameter
        // shared by several groups is stored once.
        var offlineParams = ParameterAccess.AllParameters.Where(p => (p is OfflineParameter) && (p.PrimaryGroup.Id == Id));

        foreach (OfflineParameter offlineParam in offlineParams)
        {
          byte[] paramBytes = offlineParam.Serialize();
          byte[] idBytes = System.Text.Encoding.Unicode.GetBytes(offlineParam.Id);

          // BitConverter uses the machine byte order; an id "AB" gives 4 UTF-16 bytes, so the
          // record starts with 4 as an int, then the 4 id bytes.
          byte[] idLengthBytes = BitConverter.GetBytes(idBytes.Length);
          byte[] paramLengthBytes = BitConverter.GetBytes(paramBytes.Length);

          stream.Write(idLengthBytes, 0, idLengthBytes.Length);
          stream.Write(idBytes, 0, idBytes.Length);
          stream.Write(paramLengthBytes, 0, paramLengthBytes.Length);
          stream.Write(paramBytes, 0, paramBytes.Length);
        }

        // An existing entry is overwritten, otherwise one is added; with no matching parameters an
        // empty byte array is stored.
        if (dataset.InstanceData.ContainsKey(key))
          dataset.InstanceData[key].WriteData(stream.ToArray());
        else
          dataset.InstanceData.Add(key, stream.ToArray());
      }
    }

    /// <summary>
    /// Add a filter rule to apply a specific filter action to a parameter property. Useful for limiting the access to a property. This filter rule will only be applied to the parameter group.
    /// </summary>
    /// <param name="parameterId">Id of a parameter already existing in the parameter model.</param>
    /// <param name="propertyId">Id of the property for which access will be restricted.</param>
    /// <param name="filterAction">Filter action to be applied.</param>
    /// <param name="state">Custom state to be supplied to the filter rule.</param>
    public void AddPropertyAccessFilter(string parameterId, ushort propertyId, FilterAction filterAction, object state)
    {
      var parameter = ParameterAccess.AllParameters.FirstOrDefault(it => it.Id == parameterId) as ParameterCore;

      if (parameter == null)
        throw new ArgumentException("Invalid parameter id", "parameterId");

      // BasePath limits the filter to that single parameter's elements.
      var filterInfo = new FilterRuleInfo(parameter.BasePath, propertyId, filterAction, state);

      _filterRuleInfos.Add(filterInfo);
    }

    /// <summary>
    /// Add a filter rule to apply a specific filter action to a parameter property. Useful for limiting the access to a property. This filter rule will only be applied to the parameter group.
    /// </summary>
    /// <param name="propertyId">Id of the property for which access will be restricted.</param>
    /// <param name="filterAction">Filter action to be applied.</param>
    /// <param name="state">Custom state to be supplied to the filter rule.</param>
    public void AddPropertyAccessFilter(ushort propertyId, FilterAction filterAction, object state)
    {
      // The wildcard path applies the filter to every parameter reached through the group.
      var filterInfo = new FilterRuleInfo(PathFactory.WildcardPath(), propertyId, filterAction, state);

      _filterRuleInfos.Add(filterInfo);
    }
  }
}
