/*
 * Holds a reservation modification request built around one required original reservation. Host
 * tokens, ancillary booking actions, payment infos and payment methods are kept in capped lists,
 * alongside a repricing flag and internally set pricing. Each list is a private List paired with a
 * ReadOnlyCollection field, and every getter passes both by ref to
 * CommonHelper.InitializeUnderlyingListAndReadOnlyCollection before returning one of them. Every
 * Add method checks its argument with Verify, then calls
 * ValidationHelper.ValidateMaximumInCollection with the list, the count being added and a cap. It
 * appends only when the returned message is null or empty, and returns that message. Booking
 * actions are capped at 3; the other lists use 400.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Domain.Book;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Request
{
    /// <summary>
    /// Representation of the Travel Data modify reservation request.
    /// </summary>
    public class ModifyReservationRequest : BaseRequest
    {
        /// <summary>
        /// Used only by the two AddModifyBookingAction overloads, as the limit handed to
        /// ValidationHelper.
        /// </summary>
        private const int MaximumBookingActions = 3;
        /// <summary>
        /// Each pair is one list and the read-only view given to callers. In this class, the fields
        /// are only assigned through the helper calls in the getters.
        /// </summary>
        private ReadOnlyCollection<HostToken> _readOnlyHostTokens;
        private List<HostToken> _underlyingHostTokens;
        private ReadOnlyCollection<ModifyAncillaryBookAction> _readOnlyModifyBookingActions;
        private List<ModifyAncillaryBookAction> _underlyingModifyBookingActions;
        private ReadOnlyCollection<PaymentInfo> _readOnlyPaymentInfos;
        private List<PaymentInfo> _underlyingPaymentInfos;
        private ReadOnlyCollection<PaymentMethod> _readOnlyPaymentMethods;
        private List<PaymentMethod> _underlyingPaymentMethods;

        /// <summary>
        /// This is the write path for the host-token Add methods. Running the helper here means the
        /// list field is not used before the helper has had the chance to assign it.
        /// </summary>
        private List<HostToken> UnderlyingHostTokens
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingHostTokens, ref _readOnlyHostTokens);
                return _underlyingHostTokens;
            }

        }

        /// <summary>
        /// Every access runs the helper first, matching the other private list properties.
        /// </summary>
        private List<ModifyAncillaryBookAction> UnderlyingModifyBookingActions
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingModifyBookingActions, ref _readOnlyModifyBookingActions);
                return _underlyingModifyBookingActions;
            }
        }

        private List<PaymentInfo> UnderlyingPaymentInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPaymentInfos, ref _readOnlyPaymentInfos);
                return _underlyingPaymentInfos;
            }
        }

        private List<PaymentMethod> UnderlyingPaymentMethods
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPaymentMethods, ref _readOnlyPaymentMethods);
                return _underlyingPaymentMethods;
            }
        }

        /// <summary>
        /// This is the only constructor, so every request carries an original reservation that has
        /// passed the Verify null check. It cannot be replaced afterwards, because its setter is
        /// private.
        /// </summary>
        public ModifyReservationRequest(OriginalReservation originalReservation)
        {
            Verify.ArgumentIsNotNull("originalReservation", originalReservation);
            OriginalReservation = originalReservation;
        }

        public ReadOnlyCollection<HostToken> HostTokens
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingHostTokens, ref _readOnlyHostTokens);
                return _readOnlyHostTokens;
            }
        }

        public ReadOnlyCollection<ModifyAncillaryBookAction> ModifyBookingActions
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingModifyBookingActions, ref _readOnlyModifyBookingActions);
                return _readOnlyModifyBookingActions;
            }
        }

        /// <summary>
        /// The setter is internal, so callers outside this assembly can read the pricing but not
        /// assign it. Nothing in this class sets it.
        /// </summary>
        public ModifiedReservationPricing ModifiedReservationPricing { get; internal set; }

        public OriginalReservation OriginalReservation { get; private set; }

        /// <summary>
        /// The flag is nullable, so besides true and false it stays null when the caller never sets
        /// it.
        /// </summary>
        public bool? Reprice { get; set; }

        public ReadOnlyCollection<PaymentInfo> PaymentInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPaymentInfos, ref _readOnlyPaymentInfos);
                return _readOnlyPaymentInfos;
            }
        }

        public ReadOnlyCollection<PaymentMethod> PaymentMethods
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPaymentMethods, ref _readOnlyPaymentMethods);
                return _readOnlyPaymentMethods;
            }
        }

        /// <summary>
        /// Passes the list, the count 1 and the cap 400 to the helper. The token is appended only
        /// when the returned message is null or empty, and that message is returned.
        /// </summary>
        public string AddHostToken(HostToken hostToken)
        {
            Verify.ArgumentIsNotNull("hostToken", hostToken);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingHostTokens, string.Empty, "HostToken", 1, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingHostTokens.Add(hostToken);
            }
            return validationMessage;
        }

        /// <summary>
        /// The batch is judged by its Count in one call, so the tokens are appended all together or
        /// not at all.
        /// </summary>
        public string AddHostToken(ICollection<HostToken> hostTokens)
        {
            Verify.ArgumentIsNotNull("hostTokens", hostTokens);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingHostTokens, string.Empty, "HostToken", hostTokens.Count, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingHostTokens.AddRange(hostTokens);
            }
            return validationMessage;
        }

        /// <summary>
        /// Checked against MaximumBookingActions (3) instead of 400, with a count of 1 for this
        /// single action.
        /// </summary>
        public string AddModifyBookingAction(ModifyAncillaryBookAction modifyBookingAction)
        {
            Verify.ArgumentIsNotNull("modifyBookingAction", modifyBookingAction);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingModifyBookingActions, string.Empty, "ModifyAncillaryBookAction", 1, MaximumBookingActions);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingModifyBookingActions.Add(modifyBookingAction);
            }
            return validationMessage;
        }

        /// <summary>
        /// The batch's Count goes to the helper in one call, so a batch of 2 actions is appended
        /// whole or not at all.
        /// </summary>
        public string AddModifyBookingAction(ICollection<ModifyAncillaryBookAction> modifyBookingActions)
        {
            Verify.ArgumentIsNotNull("modifyBookingActions", modifyBookingActions);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingModifyBookingActions, string.Empty, "ModifyAncillaryBookAction", modifyBookingActions.Count, MaximumBookingActions);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingModifyBookingActions.AddRange(modifyBookingActions);
            }
            return validationMessage;
        }

        /// <summary>
        /// Uses the label PaymentInfo and the cap 400, and appends only when the helper returns a
        /// null or empty message.
        /// </summary>
        public string AddPaymentInfo(PaymentInfo paymentInfo)
        {
            Verify.ArgumentIsNotNull("paymentInfo", paymentInfo);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingPaymentInfos, string.Empty, "PaymentInfo", 1, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingPaymentInfos.Add(paymentInfo);
            }
            return validationMessage;
        }

        /// <summary>
        /// The whole collection is checked by its Count at once, and either all payment infos are
        /// added or none are.
        /// </summary>
        public string AddPaymentInfo(ICollection<PaymentInfo> paymentInfos)
        {
            Verify.ArgumentIsNotNull("paymentInfos", paymentInfos);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingPaymentInfos, string.Empty, "PaymentInfo", paymentInfos.Count, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingPaymentInfos.AddRange(paymentInfos);
            }
            return validationMessage;
        }

        /// <summary>
        /// Uses the label PaymentMethod and the cap 400. The returned message decides whether the
        /// method is appended.
        /// </summary>
        public string AddPaymentMethod(PaymentMethod paymentMethod)
        {
            Verify.ArgumentIsNotNull("paymentMethod", paymentMethod);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingPaymentMethods, string.Empty, "PaymentMethod", 1, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingPaymentMethods.Add(paymentMethod);
            }
            return validationMessage;
        }

        /// <summary>
        /// The batch is checked by Count in a single call, so the list grows by the whole batch or
        /// stays unchanged.
        /// </summary>
        public string AddPaymentMethod(ICollection<PaymentMethod> paymentMethods)
        {
            Verify.ArgumentIsNotNull("paymentMethods", paymentMethods);
            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingPaymentMethods, string.Empty, "PaymentMethod", paymentMethods.Count, 400);
            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingPaymentMethods.AddRange(paymentMethods);
            }
            return validationMessage;
        }
    }
}
