/*
 * Presents a data model through an editable overlay: reads look in a private DataStore first and
 * fall back to the wrapped model, while writes go only into the overlay until CommitChanges
 * replays them onto the model. Four path lists record the pending edits: roots of added subtrees,
 * modified model values, deleted model elements, and invalidated model paths that reads must treat
 * as absent. The outer class hands out one inner WorkingCopyImpl as both read and write access and
 * forwards the dirty checks, undo and commit to it. Undo and commit both end by emptying the
 * overlay and every list, so the same copy can go on being used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Common.DataStore;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.WorkingCopy
{
	/// <summary>
	/// Because it implements IDataModel itself, a working copy can be passed anywhere an IDataModel
	/// is taken, including as the base of another working copy.
	/// </summary>
	public class DataModelWorkingCopy : IDataModel, IDataModelWorkingCopy
	{
		#region Fields
		readonly WorkingCopyImpl _workingCopyImpl;
		#endregion

		#region ctor
		public DataModelWorkingCopy(IDataModel dataModel)
		{
			_workingCopyImpl = new WorkingCopyImpl(dataModel);
		}

		/// <summary>
		/// Lets code in the same assembly supply the store that holds the overlay, instead of a
		/// fresh DataStore.
		/// </summary>
		internal DataModelWorkingCopy(IDataModel dataModel, DataStore workCopyStorage)
		{
			_workingCopyImpl = new WorkingCopyImpl(dataModel, workCopyStorage);
		}
		#endregion

		/// <summary>
		/// Both accesses return the same inner object, so reads through ReadAccess see writes made
		/// through WriteAccess before any commit.
		/// </summary>
		public virtual IReadAccess ReadAccess
		{
			get { return _workingCopyImpl; }
		}

		public virtual IWriteAccess WriteAccess
		{
			get { return _workingCopyImpl; }
		}

		public bool IsDirty
		{
			get { return _workingCopyImpl.IsDirty; }
		}

		public bool IsPathDirty(ElementPath path)
		{
			return _workingCopyImpl.IsPathDirty(path);
		}

		public void UndoChanges()
		{
			_workingCopyImpl.UndoChanges();
		}

		public void CommitChanges()
		{
			_workingCopyImpl.CommitChanges();
		}

		class WorkingCopyImpl : IReadAccess, IWriteAccess, IDataModelWorkingCopy
		{
			#region Fields
			/// <summary>
			/// The underlying model is only written by Clear, CommitChanges and the commit helper
			/// CopyToDataModel.
			/// </summary>
			readonly IDataModel _dataModel;
			readonly DataStore _workingCopy;

			/// <summary>
			/// Holds only the roots of new subtrees: an element whose parent is also in the overlay
			/// is attached to that parent instead, and reaches the model through the parent's
			/// recursive copy.
			/// </summary>
			readonly IList<ElementPath> _added;
			/// <summary>
			/// Model values whose overlay value currently differs from the model's.
			/// </summary>
			readonly IList<ElementPath> _modified;
			/// <summary>
			/// Paths passed to Remove that exist in the model; these are removed from the model
			/// first at commit.
			/// </summary>
			readonly IList<ElementPath> _deleted;
			/// <summary>
			/// Model paths, including descendants of a removed node, that reads must report as
			/// missing; IsDirty ignores this list because each Remove of a model path also adds to
			/// _deleted.
			/// </summary>
			readonly IList<ElementPath> _invalidated;
			#endregion

			#region ctor
			public WorkingCopyImpl(IDataModel dataModel)
				: this(dataModel, new DataStore())
			{
			}

			public WorkingCopyImpl(IDataModel dataModel, DataStore dataStore)
			{
				_dataModel = dataModel;
				_workingCopy = dataStore;

				_added = new List<ElementPath>();
				_modified = new List<ElementPath>();
				_deleted = new List<ElementPath>();
				_invalidated = new List<ElementPath>();
			}
			#endregion

			/// <summary>
			/// An invalidated path is invalid even if the model still holds it; otherwise either
			/// layer is enough.
			/// </summary>
			public bool IsValidPath(ElementPath path)
			{
				if (IsInvalidated(path))
				{
					return false;
				}

				return _workingCopy.IsValidPath(path) || _dataModel.ReadAccess.IsValidPath(path);
			}

			/// <summary>
			/// The overlay's answer wins; Nothing from the overlay falls through to the model, so
			/// overlay-only and model-only elements both resolve.
			/// </summary>
			public ElementType GetElementType(ElementPath path)
			{
				if (path == null)
				{
					throw new ArgumentNullException("path");
				}

				if (IsInvalidated(path))
				{
					return ElementType.Nothing;
				}

				ElementType resultType = _workingCopy.GetElementType(path);
				if (resultType == ElementType.Nothing)
				{
					resultType = _dataModel.ReadAccess.GetElementType(path);
				}
				return resultType;
			}

			/// <summary>
			/// Overlay entries answer from their stored node or value and Nothing falls back to the
			/// model; GetStorageClass follows the same pattern.
			/// </summary>
			public object GetTag(ElementPath path)
			{
				if (path == null)
				{
					throw new ArgumentNullException("path");
				}

				if (IsInvalidated(path))
				{
					throw new ArgumentException("Element has been deleted: " + path);
				}

				switch (_workingCopy.GetElementType(path))
				{
					case ElementType.Node:
						return _workingCopy.GetNode(path).Tag;
					case ElementType.Value:
						return _workingCopy.GetValue(path).Tag;
					case ElementType.Nothing:
						return _dataModel.ReadAccess.GetTag(path);
					default:
						throw new InvalidOperationException("Cannot handle unknown Element Type.");
				}
			}

			public StorageClass GetStorageClass(ElementPath path)
			{
				if (path == null)
				{
					throw new ArgumentNullException("path");
				}

				if (IsInvalidated(path))
				{
					throw new ArgumentException("Element has been deleted: " + path);
				}

				switch (_workingCopy.GetElementType(path))
				{
					case ElementType.Node:
						return _workingCopy.GetNode(path).StorageClass;
					case ElementType.Value:
						return _workingCopy.GetValue(path).StorageClass;
					case ElementType.Nothing:
						return _dataModel.ReadAccess.GetStorageClass(path);
					default:
						throw new InvalidOperationException("Cannot handle unknown Element Type.");
				}
			}

			/// <summary>
			/// An overlay entry shadows the model entirely; GetConstraints and GetValue use this
			/// same overlay-then-model lookup.
			/// </summary>
			public ITypeInfo GetTypeInfo(ElementPath path)
			{
				if (path == null)
				{
					throw new ArgumentNullException("path");
				}

				if (IsInvalidated(path))
				{
					throw new ArgumentException("Element has been deleted: " + path);
				}

				if (_workingCopy.IsValidPath(path))
				{
					return _workingCopy.GetValue(path).TypeInfo;
				}

				return _dataModel.ReadAccess.GetTypeInfo(path);
			}

			public object GetConstraints(ElementPath path)
			{
				if (path == null)
				{
					throw new ArgumentNullException("path");
				}

				if (IsInvalidated(path))
				{
					throw new ArgumentException("Element has been deleted: " + path);
				}

				if (_workingCopy.IsValidPath(path))
				{
					return _workingCopy.GetValue(path).Constraints;
				}

				return _dataModel.ReadAccess.GetConstraints(path);
			}

			public object GetValue(ElementPath path)
			{
				if (path == null)
				{
					throw new ArgumentNullException("path");
				}

				if (IsInvalidated(path))
				{
					throw new ArgumentException("Element has been deleted: " + path);
				}

				if (_workingCopy.IsValidPath(path))
				{
					return _workingCopy.GetValue(path).Value;
				}

				return _dataModel.ReadAccess.GetValue(path);
			}

			/// <summary>
			/// Overlay nodes are visited first, then model nodes that are not invalidated; the
			/// model pass does not skip paths that the overlay also holds.
			/// </summary>
			public void ForEachNode(PathAction action)
			{
                _workingCopy.ForEachNode(node => action(node.Path));
				_dataModel.ReadAccess.ForEachNode(path =>
				{
                    if (!_invalidated.Contains(path))
					{
						action(path);
					}
				});
			}

			/// <summary>
			/// A modified value is held in both layers, so it is passed to action from each pass.
			/// </summary>
			public void ForEachValue(PathAction action)
			{
                _workingCopy.ForEachValue(value => action(value.Path));
                _dataModel.ReadAccess.ForEachValue(path =>
                    {
                        if (!_invalidated.Contains(path))
                        {
                            action(path);
                        }
                    });
			}

			/// <summary>
			/// An overlay node lists its attached children; otherwise the model's children are
			/// listed, and these do not include overlay-only elements created under a model node.
			/// </summary>
			public void ForEachSubNodeAt(ElementPath path, PathAction action)
			{
				if (path == null)
				{
					throw new ArgumentNullException("path");
				}

				if (IsInvalidated(path))
				{
					throw new ArgumentException("Element has been deleted: " + path);
				}

				if (_workingCopy.IsValidPath(path))
				{
					_workingCopy.GetNode(path).ForEachChild(action);
				}
				else
				{
					_dataModel.ReadAccess.ForEachSubNodeAt(path, action);
				}
			}

			public void ForEachValueAt(ElementPath path, PathAction action)
			{
				if (path == null)
				{
					throw new ArgumentNullException("path");
				}

				if (IsInvalidated(path))
				{
					throw new ArgumentException("Element has been deleted: " + path);
				}

				if (_workingCopy.IsValidPath(path))
				{
					_workingCopy.GetNode(path).ForEachValue(action);
				}
				else
				{
					_dataModel.ReadAccess.ForEachValueAt(path, action);
				}
			}

			/// <summary>
			/// The existence check uses the merged view, so a path deleted from the model can be
			/// created again; dropping it from _invalidated makes it visible, and its earlier
			/// _deleted entry makes commit remove the model element before re-adding it.
			/// </summary>
			public ElementPath CreateNode(ElementPath path, object tag, StorageClass storageClass)
			{
				if (path == null)
				{
					throw new ArgumentNullException("path");
				}

				if (IsValidPath(path))
				{
					throw new ArgumentException("Cannot create new NodeElement, as it already exists.");
				}

				_workingCopy.AddNode(path, tag, storageClass);
				_invalidated.Remove(path);
				// Both checks test the same condition: a parent in the overlay takes the new node
				// as a child, otherwise the node becomes a new root in _added.
				if (_workingCopy.IsValidPath(path.Parent))
				{
					_workingCopy.GetNode(path.Parent).AddChild(path);
				}

				if (!_workingCopy.IsValidPath(path.Parent))
				{
					_added.Add(path);
				}

				return path;
			}

			public ElementPath CreateValue(ElementPath path, object tag, StorageClass storageClass, ITypeInfo typeInfo, object constraints)
			{
				if (path == null)
				{
					throw new ArgumentNullException("path");
				}

				if (IsValidPath(path))
				{
					throw new ArgumentException("Cannot create new Value, as it already exists.");
				}

				_workingCopy.AddValue(path, tag, storageClass, typeInfo, constraints);
				_invalidated.Remove(path);
				// Same placement rule as CreateNode, with the value registered in the parent
				// node's value list.
				if (_workingCopy.IsValidPath(path.Parent))
				{
					_workingCopy.GetNode(path.Parent).AddValue(path);
				}

				if (!_workingCopy.IsValidPath(path.Parent))
				{
					_added.Add(path);
				}

				return path;
			}

			/// <summary>
			/// Only the path itself enters _deleted; its model descendants are just invalidated by
			/// RemoveImpl, so commit issues one model Remove per call here.
			/// </summary>
			public void Remove(ElementPath path)
			{
				if (path == null)
				{
					throw new ArgumentNullException("path");
				}

				RemoveImpl(path);

				if (_dataModel.ReadAccess.IsValidPath(path))
				{
					_deleted.Add(path);
				}
			}

			/// <summary>
			/// Unlike other writes, this is not deferred: the overlay is dropped and the model is
			/// cleared at once.
			/// </summary>
			public void Clear()
			{
				ClearWorkingCopy();
				_dataModel.WriteAccess.Clear();
			}

			public void SetValue(ElementPath path, object value)
			{
				if (path == null)
				{
					throw new ArgumentNullException("path");
				}

				if (IsInvalidated(path))
				{
					throw new ArgumentException("Element has been deleted: " + path);
				}

				// A value created in the copy has no model counterpart and is set in place.
				if (_workingCopy.IsValidPath(path) && !_modified.Contains(path))
				{
					_workingCopy.GetValue(path).Value = value;
					return;
				}

				// Example: the model holds 5. SetValue(p, 7) copies p's metadata into the overlay,
				// stores 7 and adds p to _modified; a later SetValue(p, 5) compares equal, drops
				// both the overlay entry and the _modified entry, and the copy is clean again.
				var dataModelValue = _dataModel.ReadAccess.GetValue(path);
				// The model's type info decides equality, so the path must exist in the model.
				if (_dataModel.ReadAccess.GetTypeInfo(path).AreEquals(value, dataModelValue))
				{
					// Changing back to old value? Undo changes
					if (_modified.Contains(path))
					{
						_workingCopy.Remove(path);
						_modified.Remove(path);
					}
				}
				else
				{
					// Working Copy does not exist? Create it
					if (!_workingCopy.IsValidPath(path))
					{
						// The overlay entry copies all the model metadata, so overlay-first reads
						// of tag, storage class, type info and constraints keep returning the
						// model's.
						object tag = _dataModel.ReadAccess.GetTag(path);
						var storageClass = _dataModel.ReadAccess.GetStorageClass(path);
						var typeInfo = _dataModel.ReadAccess.GetTypeInfo(path);
						var constraint = _dataModel.ReadAccess.GetConstraints(path);
						_workingCopy.AddValue(path, tag, storageClass, typeInfo, constraint);
					}

					// Change Value
					_workingCopy.GetValue(path).Value = value;
					// Keeps the path listed once across repeated edits.
					if (!_modified.Contains(path))
					{
						_modified.Add(path);
					}
				}
			}

			/// <summary>
			/// source is ignored; the value is stored exactly as by the two-argument overload.
			/// </summary>
			public void SetValue(ElementPath path, object value, ValueSource source)
			{
				SetValue(path, value);
			}

			public bool IsDirty
			{
				get { return _added.Count != 0 || _modified.Count != 0 || _deleted.Count != 0; }
			}

			/// <summary>
			/// The given path is tested against every entry of the three change lists with
			/// IsEqualOrParentOf; _invalidated is not consulted.
			/// </summary>
			public bool IsPathDirty(ElementPath path)
			{
				return _added.Any(path.IsEqualOrParentOf) || _modified.Any(path.IsEqualOrParentOf) || _deleted.Any(path.IsEqualOrParentOf);
			}

			public void UndoChanges()
			{
				ClearWorkingCopy();
			}

			/// <summary>
			/// Order matters: deletions go first, so a path removed and recreated in the copy does
			/// not collide with its old model element; added subtrees are built next, and modified
			/// values are written last onto elements the model already holds.
			/// </summary>
			public void CommitChanges()
			{
				foreach (var path in _deleted)
				{
					_dataModel.WriteAccess.Remove(path);
				}

				foreach (var path in _added)
				{
					CopyToDataModel(path);
				}

				foreach (var path in _modified)
				{
					var value = _workingCopy.GetValue(path);
					_dataModel.WriteAccess.SetValue(path, value.Value);
				}

				ClearWorkingCopy();
			}

			/// <summary>
			/// Recreates one overlay element in the model, then recurses through a node's values
			/// and then its child nodes, so a parent is always created before its children. A value
			/// is created with its metadata and then assigned its overlay value; Nothing is
			/// skipped.
			/// </summary>
			void CopyToDataModel(ElementPath path)
			{
				var currentElementType = _workingCopy.GetElementType(path);
				switch (currentElementType)
				{
					case ElementType.Node:
						{
							var node = _workingCopy.GetNode(path);
							_dataModel.WriteAccess.CreateNode(path, node.Tag, node.StorageClass);
							node.ForEachValue(CopyToDataModel);
							node.ForEachChild(CopyToDataModel);
						}
						break;
					case ElementType.Value:
						{
							var value = _workingCopy.GetValue(path);
							_dataModel.WriteAccess.CreateValue(value.Path, value.Tag, value.StorageClass, value.TypeInfo, value.Constraints);
							_dataModel.WriteAccess.SetValue(path, value.Value);
						}
						break;
					case ElementType.Nothing:
						// do nothing
						break;
					default:
						throw new InvalidOperationException("Cannot handle unknown Element Type.");
				}
			}

			bool IsInvalidated(ElementPath path)
			{
				return _invalidated.Contains(path);
			}

			/// <summary>
			/// Works depth-first through the merged view: child nodes and values are removed before
			/// the node itself.
			/// </summary>
			void RemoveImpl(ElementPath path)
			{
				if (ElementType.Node == GetElementType(path))
				{
					ForEachSubNodeAt(path, RemoveImpl);
					ForEachValueAt(path, RemoveImpl);
					// Added elements under a model node are not its children in either layer, so
					// they are found by scanning _added; the path itself is excluded to avoid
					// recursing on it, and ToList takes a snapshot because the recursion removes
					// entries from _added.
					foreach (var added in _added.Where(a => !a.Equals(path) && path.IsEqualOrParentOf(a)).ToList())
					{
						RemoveImpl(added);
					}
				}

				if (_workingCopy.IsValidPath(path))
				{
					_workingCopy.Remove(path);

					_added.Remove(path);
					_modified.Remove(path);
				}

				// Model elements are not removed until commit, so they are hidden from reads
				// instead.
				if (_dataModel.ReadAccess.IsValidPath(path))
				{
					_invalidated.Add(path);
				}
			}

			void ClearWorkingCopy()
			{
				_workingCopy.Clear();
				_added.Clear();
				_modified.Clear();
				_deleted.Clear();
				_invalidated.Clear();
			}
		}
	}
}
