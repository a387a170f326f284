/*
 * Base for parameter models that share a base data model and a type context and differ in the
 * value source given to their accessor. A derived class supplies the data model and the
 * working-copy dirty check, and ParameterAccess builds a ParameterAccessor from them on first read
 * and caches it.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.WorkingCopy;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Model.Parameters.Common
{
	public abstract class ParameterModelBase : IParameterModel
	{
		#region Fields
		readonly IBaseDataModel _baseDataModel;
		readonly ITypeContext _typeContext;
		readonly ValueSource _valueSource;

		ParameterAccessor _parameterAccess;
		#endregion

		#region ctor
		protected ParameterModelBase(IBaseDataModel baseDataModel, ITypeContext typeContext, ValueSource valueSource)
		{
			_baseDataModel = baseDataModel;
			_typeContext = typeContext;
			_valueSource = valueSource;
		}

		/// <summary>
		/// Shares the other model's base data model and type context, but takes its own value
		/// source.
		/// </summary>
		protected ParameterModelBase(ParameterModelBase otherModelBase, ValueSource valueSource)
		{
			_baseDataModel = otherModelBase.BaseDataModel;
			_typeContext = otherModelBase.TypeContext;
			_valueSource = valueSource;
		}
		#endregion

		#region Properties
		internal IBaseDataModel BaseDataModel
		{
			get { return _baseDataModel; }
		}

		internal ITypeContext TypeContext
		{
			get { return _typeContext; }
		}

		protected abstract IDataModel CreateParameterAccessDataModel();

		/// <summary>
		/// Both abstract hooks run on the first read rather than in the constructor, so fields a
		/// derived constructor sets after the base constructor has run are already available to
		/// them.
		/// </summary>
		public IParameterAccess ParameterAccess
		{
			get
			{
                if (_parameterAccess == null)
                {
                    IDataModel dataModel = CreateParameterAccessDataModel();
                    _parameterAccess = new ParameterAccessor(dataModel, GetWorkingCopyDirtyCheck(), TypeContext, _valueSource);
                }
			    return _parameterAccess;
			}
		}
		#endregion

        /// <summary>
        /// Supplies the predicate the accessor is given for asking whether a path is dirty in the
        /// working copy.
        /// </summary>
        protected abstract System.Predicate<ElementPath> GetWorkingCopyDirtyCheck();
	}
}
