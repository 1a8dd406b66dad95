/*
 * Contract for audit fields covering last modification time, modifier and soft deletion.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Fenvato.Smartpoint.Enterprise.Model.Core
{
    public interface IAuditInfo
    {
        DateTime ModifiedDate { get; set; }
        string ModifiedBy { get; set; }
        bool IsDeleted { get; set; }
    }
}
