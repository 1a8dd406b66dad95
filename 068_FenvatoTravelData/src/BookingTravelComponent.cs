using System;
using System.Linq;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Reason for No Action for AC segment
    /// </summary>
    public enum SegmentStatusCode
    {
        /// <summary>
        /// Sold on free sales basis
        /// </summary>
        [Description("Sold on free sales basis")]
        FS,

        /// <summary>
        /// Have sold - inventory adjusted
        /// </summary>
        [Description("Have sold - inventory adjusted")]
        HS,

        /// <summary>
        /// If not holding, need
        /// </summary>
        [Description("If not holding, need")]
        IN,

        /// <summary>
        /// If not holding, sell
        /// </summary>
        [Description("If not holding, sell")]
        IS,

        /// <summary>
        /// If holding, cancel
        /// </summary>
        [Description("If holding, cancel")]
        IX,

        /// <summary>
        /// Waitlist request
        /// </summary>
        [Description("Waitlist request")]
        LL,

        /// <summary>
        /// Need specified segment or the alternate
        /// </summary>
        [Description("Need specified segment or the alternate")]
        NA,

        /// <summary>
        /// Need request
        /// </summary>
        [Description("Need request")]
        NN,

        /// <summary>
        /// Cancel if following requested segment is available
        /// </summary>
        [Description("Cancel if following requested segment is available")]
        OX,

        /// <summary>
        /// Reconfirming
        /// </summary>
        [Description("Reconfirming")]
        RR,

        /// <summary>
        /// Cancel without generating message
        /// </summary>
        [Description("Cancel without generating message")]
        XK,

        /// <summary>
        /// Cancel confirmed/requested SSR, seat date etc.
        /// </summary>
        [Description("Cancel confirmed/requested SSR, seat date etc.")]
        XX,

        /// <summary>
        /// Sell (sold within this transaction). Used for SSR only.
        /// </summary>
        [Description("Sell (sold within this transaction)")]
        SS,

        /// <summary>
        /// Have cancelled (by airline)
        /// </summary>
        [Description("Have cancelled (by airline)")]
        HX,

        /// <summary>
        /// Confirming booking
        /// </summary>
        [Description("Confirming booking")]
        KK,

        /// <summary>
        /// Confirming from waitlist
        /// </summary>
        [Description("Confirming from waitlist")]
        KL,

        /// <summary>
        /// No Action taken (no inventory held)
        /// </summary>
        [Description("No action taken (no inventory held)")]
        NO,

        /// <summary>
        /// Holds confirmed - advise client of new timings
        /// </summary>
        [Description("Holds confirmed - advise client of new timings")]
        TK,

        /// <summary>
        /// Waitlisted - advise client of new timings
        /// </summary>
        [Description("Waitlisted - advise client of new timings")]
        TL,

        /// <summary>
        /// Unable - vendor cannot supply service
        /// </summary>
        [Description("Unable - vendor cannot supply service")]
        UC,

        /// <summary>
        /// Unable to sell - vendor cannot accept request, have waitlisted
        /// </summary>
        [Description("Unable to sell - vendor cannot accept request, have waitlisted")]
        US,

        /// <summary>
        /// Unable - vendor cannot confirm, have waitlisted
        /// </summary>
        [Description("Unable - vendor cannot confirm, have waitlisted")]
        UU,

        /// <summary>
        /// Confirmed outside {GDS} system - no message sent when cancelled
        /// </summary>
        [Description("Confirmed outside {GDS} system - no message sent when cancelled")]
        AK,

        /// <summary>
        /// Waitlisted outside {GDS} system - no message sent when cancelled
        /// </summary>
        [Description("Waitlisted outside {GDS} system - no message sent when cancelled")]
        AL,

        /// <summary>
        /// Booked outside {GDS} system - messages still sent and received
        /// </summary>
        [Description("Booked outside {GDS} system - messages still sent and received")]
        BK,

        /// <summary>
        /// Waitlisted outside {GDS} system - messages still sent and received
        /// </summary>
        [Description("Waitlisted outside {GDS} system - messages still sent and received")]
        BL,

        /// <summary>
        /// Requested outside {GDS} system - messages still sent and received
        /// </summary>
        [Description("Requested outside {GDS} system - messages still sent and received")]
        BN,

        /// <summary>
        /// Holds confirmed
        /// </summary>
        [Description("Holds confirmed")]
        HK,

        /// <summary>
        /// Holds waitlisted
        /// </summary>
        [Description("Holds waitlisted")]
        HL,

        /// <summary>
        /// Have requested
        /// </summary>
        [Description("Have requested")]
        HN,

        /// <summary>
        /// Pending need - awaiting confirmation
        /// </summary>
        [Description("Pending need - awaiting confirmation")]
        PN,

        /// <summary>
        /// Group confirmed
        /// </summary>
        [Description("Group confirmed")]
        GK,

        /// <summary>
        /// Passive status on Direct Payment Carrier
        /// </summary>
        [Description("Passive status on Direct Payment Carrier")]
        ZK,

        // Action Codes -- YK, DL, DS, GA, GC, GL, GN, GO, GU, GX, MK, ML, MN, MR, MS, MW, MX, NS, PA, PB, PC, PD, PS, PW, SC, TN, UN, UX, WK, WL, WN, WP, XL, XN, XR

        /// <summary>
        /// PASSIVE. NO MESSAGE WILL BE SENT ON ADD OR CANCEL.
        /// </summary>
        [Description("PASSIVE. NO MESSAGE WILL BE SENT ON ADD OR CANCEL.")]
        YK,

        /// <summary>
        /// DEFERRED WAITLIST SEGMENT. PSGR CANNOT BE CONTACTED OR WILL NOT ACCEPT SPACE CONFIRMED FROM WAITLIST.
        /// </summary>
        [Description("DEFERRED WAITLIST SEGMENT. PSGR CANNOT BE CONTACTED OR WILL NOT ACCEPT SPACE CONFIRMED FROM WAITLIST.")]
        DL,

        /// <summary>
        /// DESIRED SEGMENT - DESIRED SEGMENT/S/ TO BE CONFIRMED AFTER WL SEGMENT CLEARS.
        /// </summary>
        [Description("DESIRED SEGMENT - DESIRED SEGMENT/S/ TO BE CONFIRMED AFTER WL SEGMENT CLEARS.")]
        DS,

        /// <summary>
        /// REQUEST GROUP SPACE - PREFERRED CHOICE.
        /// </summary>
        [Description("REQUEST GROUP SPACE - PREFERRED CHOICE.")]
        GA,

        /// <summary>
        /// GROUP REQUEST UNABLE - CANNOT BE LISTED.
        /// </summary>
        [Description("GROUP REQUEST UNABLE - CANNOT BE LISTED.")]
        GC,

        /// <summary>
        /// GROUP IS WAITLISTED.
        /// </summary>
        [Description("GROUP IS WAITLISTED.")]
        GL,

        /// <summary>
        /// REQUEST GROUP SPACE - ACCEPTABLE ALTERNATE.
        /// </summary>
        [Description("REQUEST GROUP SPACE - ACCEPTABLE ALTERNATE.")]
        GN,

        /// <summary>
        /// NO ACTION TAKEN ON GROUP REQUEST.
        /// </summary>
        [Description("NO ACTION TAKEN ON GROUP REQUEST.")]
        GO,

        /// <summary>
        /// GROUP REQUEST UNABLE - CAN BE LISTED.
        /// </summary>
        [Description("GROUP REQUEST UNABLE - CAN BE LISTED.")]
        GU,

        /// <summary>
        /// /GA-GN-GU-GL/ ACTION CODE AFFECTED BY SCHEDULE CHANGE.
        /// </summary>
        [Description("/GA-GN-GU-GL/ ACTION CODE AFFECTED BY SCHEDULE CHANGE.")]
        GX,

        /// <summary>
        /// CORRESPONDING INVENTORY SEGMENT IS /HK/ OR IS BEING USED FOR INFANT PNR. IN A TVL SEGMENT - INDICATES SERVICE HAS BEEN CONFIRMED.
        /// </summary>
        [Description("CORRESPONDING INVENTORY SEGMENT IS /HK/ OR IS BEING USED FOR INFANT PNR. IN A TVL SEGMENT - INDICATES SERVICE HAS BEEN CONFIRMED.")]
        MK,

        /// <summary>
        /// CORRESPONDING INVENTORY SEGMENT IS HL / HN / PN. IN A TVL SEGMENT - INDICATES SERVICE HAS BEEN WAITLISTED.
        /// </summary>
        [Description("CORRESPONDING INVENTORY SEGMENT IS HL / HN / PN. IN A TVL SEGMENT - INDICATES SERVICE HAS BEEN WAITLISTED.")]
        ML,

        /// <summary>
        /// /MK/ SEGMENT AFFECTED - EQUIVALENT TO /UN/ ON INVENTORY SEGMENT. IN A TVL SEGMENT - INDICATES SERVICE IS NOT AVAILABLE AND DOES NOT PRINT ON ITINERARY/INVOICE DOCUMENTS.
        /// </summary>
        [Description("/MK/ SEGMENT AFFECTED - EQUIVALENT TO /UN/ ON INVENTORY SEGMENT. IN A TVL SEGMENT - INDICATES SERVICE IS NOT AVAILABLE AND DOES NOT PRINT ON ITINERARY/INVOICE DOCUMENTS.")]
        MN,

        /// <summary>
        /// IN A TVL SEGMENT - INDICATES SERVICE ON REQUEST.
        /// </summary>
        [Description("IN A TVL SEGMENT - INDICATES SERVICE ON REQUEST.")]
        MR,

        /// <summary>
        /// REACCOMMODATION OF /MK/ SEGMENT - EQUIVALENT TO /SC/ ON INVENTORY FLIGHTS.
        /// </summary>
        [Description("REACCOMMODATION OF /MK/ SEGMENT - EQUIVALENT TO /SC/ ON INVENTORY FLIGHTS.")]
        MS,

        /// <summary>
        /// /ML/ SEGMENT AFFECTED - NO REACCOMMODATION.
        /// </summary>
        [Description("/ML/ SEGMENT AFFECTED - NO REACCOMMODATION.")]
        MW,

        /// <summary>
        /// /MK/ SEGMENT AFFECTED - EQUIVALENT TO /WK/ ON INVENTORY SEGMENT.
        /// </summary>
        [Description("/MK/ SEGMENT AFFECTED - EQUIVALENT TO /WK/ ON INVENTORY SEGMENT.")]
        MX,

        /// <summary>
        /// NOT SOLD.  RESULTS FROM END AND COPY PNR TRANSACTION. CURRENTLY APPLICABLE TO HOTELS AND CARS. NO SEAT - ON INFANT TICKETS ONLY.
        /// </summary>
        [Description("NOT SOLD.  RESULTS FROM END AND COPY PNR TRANSACTION. CURRENTLY APPLICABLE TO HOTELS AND CARS. NO SEAT - ON INFANT TICKETS ONLY.")]
        NS,

        /// <summary>
        /// WAITLIST CODE FOR VIP / HARDSHIP /
        /// </summary>
        [Description("WAITLIST CODE FOR VIP / HARDSHIP /")]
        PA,

        /// <summary>
        /// WAITLIST CODE FOR WORLDSPAN SUBSCRIBER.
        /// </summary>
        [Description("WAITLIST CODE FOR WORLDSPAN SUBSCRIBER.")]
        PB,

        /// <summary>
        /// WAITLIST CODE FOR THRU REQUESTS.
        /// </summary>
        [Description("WAITLIST CODE FOR THRU REQUESTS.")]
        PC,

        /// <summary>
        /// WAITLIST CODE FOR NONAUTOMATED AGENCY / OAL AGENCY.
        /// </summary>
        [Description("WAITLIST CODE FOR NONAUTOMATED AGENCY / OAL AGENCY.")]
        PD,

        /// <summary>
        /// OPEN SEGMENT ACTION CODE.
        /// </summary>
        [Description("OPEN SEGMENT ACTION CODE.")]
        PS,

        /// <summary>
        /// PRIORITY WAITLIST
        /// </summary>
        [Description("PRIORITY WAITLIST")]
        PW,

        /// <summary>
        /// ALTERNATE CONFIRMED SEGMENT.
        /// </summary>
        [Description("ALTERNATE CONFIRMED SEGMENT.")]
        SC,

        /// <summary>
        /// IS PENDING NEED. ADVISE PASSENGER OF NEW SCHEDULED TIMES.
        /// </summary>
        [Description("IS PENDING NEED. ADVISE PASSENGER OF NEW SCHEDULED TIMES.")]
        TN,

        /// <summary>
        /// FLIGHT SEGMENT DOES NOT OPERATE. PREVIOUSLY CONFIRMED SEGMENT AFFECTED BY A MINOR CHANGE WHICH REQUIRES NO NOTIFICATION WHEN FOLLOWED BY /HK/ ON THE SAME FLIGHT. WHEN MANUALLY ENTERED BY CRC - NOTIFICATION IS REQUIRED.
        /// </summary>
        [Description("FLIGHT SEGMENT DOES NOT OPERATE. PREVIOUSLY CONFIRMED SEGMENT AFFECTED BY A MINOR CHANGE WHICH REQUIRES NO NOTIFICATION WHEN FOLLOWED BY /HK/ ON THE SAME FLIGHT. WHEN MANUALLY ENTERED BY CRC - NOTIFICATION IS REQUIRED.")]
        UN,

        /// <summary>
        /// TOUR SEGMENT CANCELLED DUE TO LACK OF REQUIRED NUMBER OF PASSENGERS.
        /// </summary>
        [Description("TOUR SEGMENT CANCELLED DUE TO LACK OF REQUIRED NUMBER OF PASSENGERS.")]
        UX,

        /// <summary>
        /// PREVIOUSLY CONFIRMED SEGMENT WHICH HAS BEEN CHANGED OR NO LONGER OPERATES.
        /// </summary>
        [Description("PREVIOUSLY CONFIRMED SEGMENT WHICH HAS BEEN CHANGED OR NO LONGER OPERATES.")]
        WK,

        /// <summary>
        /// PREVIOUSLY WAITLISTED SEGMENT WHICH HAS BEEN CHANGED OR NO LONGER OPERATES.
        /// </summary>
        [Description("PREVIOUSLY WAITLISTED SEGMENT WHICH HAS BEEN CHANGED OR NO LONGER OPERATES.")]
        WL,

        /// <summary>
        /// PREVIOUSLY REQUESTED SEGMENT - PENDING CONFIRMATION -TIME CHANGED.
        /// </summary>
        [Description("PREVIOUSLY REQUESTED SEGMENT - PENDING CONFIRMATION -TIME CHANGED.")]
        WN,

        /// <summary>
        /// PREVIOUSLY REQUESTED SEGMENT - PENDING CONFIRMATION - CHANGED OR NO LONGER OPERATES.
        /// </summary>
        [Description("PREVIOUSLY REQUESTED SEGMENT - PENDING CONFIRMATION - CHANGED OR NO LONGER OPERATES.")]
        WP,

        /// <summary>
        /// CANCEL WAITLIST SEGMENT.
        /// </summary>
        [Description("CANCEL WAITLIST SEGMENT.")]
        XL,

        /// <summary>
        /// CANCELLED DUE TO NO-SHOW.
        /// </summary>
        [Description("CANCELLED DUE TO NO-SHOW.")]
        XN,

        /// <summary>
        /// CANCELLATION RECOMMENDED.
        /// </summary>
        [Description("CANCELLATION RECOMMENDED.")]
        XR
    }

    /// <summary>
    /// Train segment sell type.
    /// </summary>
    public enum TrainSegmentSellType
    {
        /// <summary>
        /// Non link sell.
        /// </summary>
        NonLink,

        /// <summary>
        /// Link sell.
        /// </summary>
        Link
    }

    /// <summary>
    /// Train segment service type.
    /// </summary>
    public enum TrainSegmentServiceType
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// Rail.
        /// </summary>
        Rail,

        /// <summary>
        /// Bus.
        /// </summary>
        Bus
    }
}
