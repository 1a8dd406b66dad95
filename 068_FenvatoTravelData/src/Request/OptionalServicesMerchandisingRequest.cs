using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Merchandising;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Request
{
	/// <summary>
	/// Represents a request for Optional Services Merchandising.
	///</summary>
	public class OptionalServicesMerchandisingRequest : BaseRequest
	{
		/// <summary>
		/// The read-only wrapper and the list behind it are created together by the helper, so the
		/// wrapper always reflects later additions to the list.
		/// </summary>
		private ReadOnlyCollection<MerchandisingOptionalServiceModifier> _readOnlyModifiers;
		private List<MerchandisingOptionalServiceModifier> _underlyingModifiers;

		#region Constructors
		/// <summary>
        /// Initializes a new instance of Optional Services Merchandising Request with a single modifier.
		///</summary>
		/// <param name="modifier">Merchandising Optional Service Modifier.</param>
        /// <exception cref="ArgumentNullException">When the modifier is null.</exception>
        public OptionalServicesMerchandisingRequest(MerchandisingOptionalServiceModifier modifier)
			: base()
		{
            // A null modifier is rejected before the list is touched, so a failed constructor
            // never leaves a partly filled request.
            Verify.ArgumentIsNotNull("modifier", modifier);
			UnderlyingModifiers.Add(modifier);
		}

        /// <summary>
        /// Initializes a new instance of Optional Services Merchandising Request with a collection of modifiers.
        /// </summary>
        /// <param name="modifiers">Merchandising Optional Service Modifiers.</param>
        /// <exception cref="System.ArgumentNullException">When the modifiers collection is null.</exception>
        public OptionalServicesMerchandisingRequest(ICollection<MerchandisingOptionalServiceModifier> modifiers)
			: base()
		{
            Verify.ArgumentIsNotNull("modifiers", modifiers);
			// Unlike the single-item constructor, this path returns any limit or empty-collection
			// error as a string that is ignored here, so an empty or oversized collection yields a
			// request with no modifiers instead of throwing.
			AddModifier(modifiers);
		}

        /// <summary>
        /// Callers inside the class add through this property so the list and its read-only wrapper
        /// are created on first use, in either order of access.
        /// </summary>
        private List<MerchandisingOptionalServiceModifier> UnderlyingModifiers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingModifiers, ref _readOnlyModifiers);
                return _underlyingModifiers;
            }
        }
		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the Optional Service Modifiers.
		///</summary>
		public ReadOnlyCollection<MerchandisingOptionalServiceModifier> Modifiers
		{
			get
			{
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingModifiers, ref _readOnlyModifiers);
                return _readOnlyModifiers;
			}
        }
        #endregion

        #region AddModifier
        /// <summary>
        /// Adds a Optional Service Modifier to this request.
        /// </summary>
        /// <param name="modifier">Optional Service Modifier.</param>
        /// <returns>Will return an error message if anything goes wrong else will return empty string</returns>
        /// <exception cref="ArgumentNullException">When the Optional Service Modifier is null</exception>
        public string AddModifier(MerchandisingOptionalServiceModifier modifier)
        {
            Verify.ArgumentIsNotNull("modifier", modifier);

            // The helper checks that adding one more item keeps the count within 400; on failure
            // nothing is added and the message is returned instead of thrown.
            string error = ValidationHelper.ValidateMaximumInCollection(UnderlyingModifiers, "Merchandising Optional Service",
                                "Modifier", 1, 400);
            if (string.IsNullOrEmpty(error))
            {
                UnderlyingModifiers.Add(modifier);
            }
            return error;
        }

        /// <summary>
        /// Adds an collection of Optional Service Modifiers to this request.
        /// </summary>
        /// <param name="modifiers">A collection of Optional Service Modifiers.</param>
        /// <returns>Will return an error message if something is invalid else will return empty string</returns>
        /// <exception cref="ArgumentNullException">When Optional Service Modifiers collection is null</exception>
        public string AddModifier(ICollection<MerchandisingOptionalServiceModifier> modifiers)
        {
            Verify.ArgumentIsNotNull("modifiers", modifiers);
            // An empty collection is refused with a message rather than silently accepted, and the
            // size check is skipped in that case.
            string error= modifiers.Count == 0 ? "Cannot add an empty Merchandising Optional Service Modifiers collection." : string.Empty;
            if (string.IsNullOrEmpty(error))
            {
                // The incoming count is checked as a whole, so with 390 stored, a batch of 11 is
                // refused entirely rather than partly added.
                error = ValidationHelper.ValidateMaximumInCollection(UnderlyingModifiers, "Merchandising Optional Service",
                                "Modifier", modifiers.Count, 400);
                if (string.IsNullOrEmpty(error))
                {
                    UnderlyingModifiers.AddRange(modifiers);
                }
            }
            return error;
        }
        #endregion
    }
}
