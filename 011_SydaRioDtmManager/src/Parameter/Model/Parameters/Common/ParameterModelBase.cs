/*
 * Shared base for parameter models, holding the base data model and type context, which copies
 * share with the model they are built from. Subclasses decide which layered data model and dirty
 * check to use, and ParameterAccess builds its accessor from them lazily.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.Common
{
  /// <summary>
  /// Base implementation of <see cref="IParameterModel"/>.
  /// </summary>
  public abstract class ParameterModelBase : IParameterModel
  {
    private readonly IBaseDataModel _baseDataModel;
    private readonly ITypeContext _typeContext;

    private ParameterAccessor _parameterAccess;

    /// <summary>
    /// Called only once, on the first read of ParameterAccess, so subclass fields it uses must be
    /// set by then.
    /// </summary>
    protected abstract IDataModel CreateParameterAccessDataModel();
    protected abstract System.Predicate<ElementPath> GetWorkingCopyDirtyCheck();

    protected ParameterModelBase(IBaseDataModel baseDataModel, ITypeContext typeContext)
    {
      _baseDataModel = baseDataModel;
      _typeContext = typeContext;
    }

    /// <summary>
    /// Takes the same base data model and type context instances from another model, so all derived
    /// views operate on one underlying data store.
    /// </summary>
    protected ParameterModelBase(ParameterModelBase otherModelBase)
    {
      _baseDataModel = otherModelBase.BaseDataModel;
      _typeContext = otherModelBase.TypeContext;
    }

    internal IBaseDataModel BaseDataModel { get { return _baseDataModel; } }

    internal ITypeContext TypeContext { get { return _typeContext; } }

    public IParameterAccess ParameterAccess
    {
      get
      {
        // Built on first use and cached, so later changes to what the factory methods would return
        // are not picked up.
        if (_parameterAccess == null)
        {
          IDataModel dataModel = CreateParameterAccessDataModel();
          _parameterAccess = new ParameterAccessor(dataModel, GetWorkingCopyDirtyCheck(), TypeContext);
        }

        return _parameterAccess;
      }
    }
  }
}
