/*
 * Records that a user accepted a vendor repository's terms, with the accept time; UserId and
 * VendorRepositoryId pair with the User and VendorRepository navigations.
 */
using lorveZa.Model.Acl;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace lorveZa.Model.Repository
{
    public class UserVendorGTC
    {
        /// <summary>
        /// The database generates this key on insert.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid Id { get; set; }

        public String UserId { get; set; }

        public Guid VendorRepositoryId { get; set; }

        public DateTime AcceptTime { get; set;}

        public virtual ApplicationUser User { get; set; }

        public virtual VendorRepository VendorRepository { get; set; }
    }
}
