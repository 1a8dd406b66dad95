/*
 * Pairs a code Id with a display value that is resolved lazily. When the value is null, the first
 * read of Value asks the shared CodeResolver instance to resolve the Id and records that it tried,
 * so resolution runs at most once until null is assigned again. Equality and hashing use only the
 * runtime type and Id.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Codes;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Data;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Implementations;
using System;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class CodedValue : Resource, ICodedValue
    {
        public CodedValue(string id, string value) : base(id)
        {
            this.lookupAttempted = false;
            this.Value = value;
        }

        /// <summary>
        /// Passing an empty string marks the lookup as done, so subclasses using this constructor
        /// never resolve; only a null value, as DiscountCardCode passes, leads to resolution.
        /// </summary>
        public CodedValue(string id) : this(id, string.Empty) {}

        public CodedValue() : base(null) { }

        private string value;
        private bool lookupAttempted;

        public string Value
        {
            get
            {
                if (!this.lookupAttempted && String.IsNullOrEmpty(value))
                {
                    this.lookupAttempted = true;
                    if (String.IsNullOrEmpty(this.Id))
                    {
                        this.value = "";
                    }
                    else
                    {
                        this.value = CodeResolver.Instance.Resolve(Id);
                    }
                }

                return value;
            }

            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    // Assigning null re-enables resolution; any non-null string, even an empty
                    // one, is kept as the final value.
                    this.lookupAttempted = (this.value != null);
                }
            }
        }

        public string Type
        {
            get
            {
                return this.GetType().Name.ToLower();
            }
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", Value, Id);
        }

        /// <summary>
        /// Hashing uses runtime type and Id only, matching Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return this.GetType().GetHashCode() ^ (this.Id == null ? 0 : this.Id.GetHashCode());
        }

        public override bool Equals(object obj)
        {
            CodedValue cv = obj as CodedValue;
            if (cv == null)
            {
                return false;
            } else
            {
                // Different subclasses with the same Id are never equal; for example, Klass("1",
                // "x") differs from Class("1").
                return cv.GetType() == this.GetType() && cv.Id == this.Id;
            }
        }
    }
}
