/*
 * Folder item whose Children are all items, of any subclass, whose ParentId matches its Id; it
 * also carries a comment, and Create builds a fresh folder to place under a parent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace lorveZa.Model.Repository
{
    public class RepositoryFolderItem : RepositoryBaseItem
    {
        public RepositoryFolderItem()
        {
            this.Children = new List<RepositoryBaseItem>();
        }

        [ForeignKey("ParentId")]
        public virtual ICollection<RepositoryBaseItem> Children
        {
            get;
            set;
        }

        public string Comment
        {
            get;
            set;
        }

        public static RepositoryFolderItem Create(String name, Guid? parentId)
        {
            // New Guid and an empty AclIdentity meet the Required attribute; CreatedBy and
            // CreationTime keep their default values.
            return new RepositoryFolderItem
            {
                Id = Guid.NewGuid(),
                ParentId = parentId,
                Name = name,
                AclIdentity = new Model.Acl.AclIdentity()
            };

        }
        
    }
}
