using System;
using SydaRio.DtmManager.Parameter.Model.Core.Common.DataStore;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Model.Core.Common {
	
	/// <summary>
	/// The data model is an efficient implementation of the semantical element tree
	/// exactly modelling the existing path storage in order to provide an efficient
	/// way of accessing it. 
	/// </summary>
	public class DataModel : IDataModel {
		
		#region Construction and Destruction
		
		/// <summary>
		/// Constructs the data model using the default storage.
		/// The default storage contains also an empty path which is the root node
		/// and the only node that cannot be deleted.
		/// </summary>
		public DataModel() {
			_impl = new DataModelImpl();
		}

		/// <summary>
		/// Constructs the data model using an existing storage.
		/// </summary>
		/// <param name="dataStore">the model-ready data storage</param>
		internal DataModel(DataStore.DataStore dataStore) {
			_impl = new DataModelImpl(dataStore);
		}

		#endregion

		#region Parameters
		
		public IReadAccess ReadAccess {
			get { return _impl; }
		}
		
		public IWriteAccess WriteAccess {
			get { return _impl; }
		}
		
		#endregion

		#region implementation
		
		/// <summary>
		/// Maps read and write calls onto DataStore. Parent nodes keep their own lists of child and
		/// value paths, which must stay in step with the store.
		/// </summary>
		private class DataModelImpl : IReadAccess, IWriteAccess {

			/// <summary>
			/// Constructs data model using a default storage type.
			/// The default storage contains also an empty path which is the root node and
			/// and the only node that cannot be deleted.
			/// </summary>
			public DataModelImpl() {
				this.dataStore = new DataStore.DataStore();
			}

			/// <summary>
			/// Constructs data model using an existing storage.
			/// </summary>
			/// <param name="dataStore">the model-ready data storage</param>
			public DataModelImpl(DataStore.DataStore dataStore) {
				if (dataStore == null) {
					throw new ArgumentNullException("dataStore");
				}

				this.dataStore = dataStore;
			}

			#region IReadAccess members
			
			public object GetTag(ElementPath path) {
				return dataStore.GetElement(path).Tag;
			}
			
			public Core.Common.StorageClass GetStorageClass(ElementPath path) {
				return dataStore.GetElement(path).StorageClass;
			}
			
			public ITypeInfo GetTypeInfo(ElementPath path) {
				return dataStore.GetValue(path).TypeInfo;
			}
			
			public object GetConstraints(ElementPath path) {
				return dataStore.GetValue(path).Constraints;
			}
			
			/// <summary>
			/// GetValue, GetTypeInfo and GetConstraints go through DataStore.GetValue, so they
			/// apply only to value elements.
			/// </summary>
			public object GetValue(ElementPath path) {
				return dataStore.GetValue(path).Value;
			}
			
			public bool IsValidPath(ElementPath path) {
				return dataStore.IsValidPath(path);
			}
			
			public ElementType GetElementType(ElementPath path) {
				return dataStore.GetElementType(path);
			}

			public void ForEachNode(PathAction action) {
				dataStore.ForEachNode(delegate(NodeElement node) { 
						action(node.Path); 
				});
			}

			public void ForEachValue(PathAction action) {
				dataStore.ForEachValue(delegate(ValueElement value) { 
						action(value.Path); 
				});
			}

			/// <summary>
			/// Iterates the parent's own child list, not the store, so it depends on AddChild and
			/// RemoveChild staying in step with it.
			/// </summary>
			public void ForEachSubNodeAt(ElementPath path, PathAction action) {
				dataStore.GetNode(path).ForEachChild(action);
			}

			public void ForEachValueAt(ElementPath path, PathAction action) {
				dataStore.GetNode(path).ForEachValue(action);
			}
			
			#endregion
			
			#region IWriteAccess members
			
			public ElementPath CreateNode(ElementPath path, object tag, Core.Common.StorageClass storageClass) {
				if (path == null) {
					throw new ArgumentNullException("path");
				}

				// Add node itself
				dataStore.AddNode(path, tag, storageClass);

				// Add child to parent
				if (path.Parent != null && !path.Parent.IsEmptyPath) {
					if (!dataStore.IsValidPath(path.Parent)) {
						throw new ArgumentException("Parent node doesn't exist.");
					}

					dataStore.GetNode(path.Parent).AddChild(path);
				}

				return path;
			}
			
			public ElementPath CreateValue(ElementPath path, object tag, Core.Common.StorageClass storageClass, ITypeInfo typeInfo, object constraints) {
				if (path == null) {
					throw new ArgumentNullException("path");
				}

				// Add value itself
				dataStore.AddValue(path, tag, storageClass, typeInfo, constraints);

				// Add value to parent
				if (path.Parent != null && !path.Parent.IsEmptyPath) {
					if (!dataStore.IsValidPath(path.Parent)) {
						throw new ArgumentException("Parent node doesn't exist.");
					}

					dataStore.GetNode(path.Parent).AddValue(path);
				}

				return path;
			}
			
			public void Remove(ElementPath path) {
				if (path == null) {
					throw new ArgumentNullException("path");
				}

				if (!IsValidPath(path)) {
					throw new ArgumentException("Cannot delete non existing Element at: " + path);
				}

				ElementType elementType = dataStore.GetElementType(path);
				ElementPath parentPath = path.Parent;

				// Remove the element from its parent
				if (parentPath != null && !parentPath.IsEmptyPath) {
					switch (elementType) {
							case ElementType.Node:
								dataStore.GetNode(parentPath).RemoveChild(path.Id);
								break;
							case ElementType.Value:
								dataStore.GetNode(parentPath).RemoveValue(path.Id);
								break;
							default:
								throw new InvalidOperationException("Cannot handle unknown Element Type.");
					}
				}

				switch (elementType) {
						case ElementType.Node:
							// Nodes are removed recursively, so the whole subtree leaves the
							// store, not only the node's own entry.
							DeleteNode(path);
							break;
						case ElementType.Value:
							dataStore.Remove(path);
							break;
						default:
							throw new InvalidOperationException("Cannot handle unknown Element Type.");
				}
			}
			

			public void Clear() {
				this.dataStore.Clear();
			}

			public void SetValue(ElementPath path, object value) {
				dataStore.GetValue(path).Value = value;
			}

			public void SetValue(ElementPath path, object value, ValueSource source) {
				// The source is not stored. Both overloads write the same value.
				SetValue(path, value);
			}

			#endregion
			
			#region private helper functions
			
			/// <summary>
			/// This is a depth-first delete. Child nodes are removed before their parent, and the
			/// node's own lists are cleared before its store entry is removed.
			/// </summary>
			private void DeleteNode(ElementPath path) {
				NodeElement node = dataStore.GetNode(path);

				node.ForEachChild((p) => DeleteNode(p));
				node.ForEachValue((p) => dataStore.Remove(p));

				// This empties the node's child and value lists after their elements have been
				// removed from the store.
				node.Clear();
				dataStore.Remove(path);
			}
			
			#endregion
			
			#region Fields
			private readonly DataStore.DataStore dataStore;
			#endregion
		}
		#endregion
		#region Fields
		private readonly DataModelImpl _impl;
		#endregion
	}
}
