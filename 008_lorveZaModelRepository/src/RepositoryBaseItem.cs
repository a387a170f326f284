/*
 * Base for every repository tree item. Each item has an Id, a required name and ACL identity,
 * creator, creation time and visibility flags.
 */
using lorveZa.Model.Acl;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace lorveZa.Model.Repository
{
    public abstract class RepositoryBaseItem
    {
        public Guid Id { get; set; }

        [Required(ErrorMessage = "Name is a required attribute")]
        public virtual String Name { get; set; }

        [Required]
        public virtual AclIdentity AclIdentity { get; set; }

        /// <summary>
        /// Links the item to the folder that lists it, because RepositoryFolderItem.Children is
        /// keyed on this column; null leaves the item in no folder.
        /// </summary>
        public Guid? ParentId { get; set; }

        public virtual ApplicationUser CreatedBy
        {
            get;
            set;
        }

        public System.DateTime CreationTime { get; set; }

        /// <summary>
        /// Excluded from persistence mapping, so the user's rights are never stored with the item.
        /// </summary>
        [NotMapped]
        public UserRight UserRight { get; set; }

        public bool IsPubliclyVisible { get; set; }

        public bool IsVendorItem {get; set; }
    }
}
