#pragma warning disable 1591

namespace Fenvato.TravelData.UniversalApiAir {
    using System.Xml.Serialization;
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public enum typeCharacteristic {
        
        ExitRow,
        
        Wing,
        
        Left,
        
        Right,
        
        Forward,
        
        Rear,
        
        UpperDeck,
        
        LowerDeck,
        
        DesignatedRBD,
        
        ExtraLegRoom,
        
        BufferRow,
        
        RowDoesNotExist,
        
        SeatRestrictionsApply,
        
        MovieScreen,
        
        Aisle,
        
        NearGalley,
        
        NearToilet,
        
        Bulkhead,
        
        Window,
        
        RestrictedRecline,
        
        Preferential,
        
        RestrictedGeneral,
        
        LegRest,
        
        NoSeat,
        
        Middle,
        
        RBDSpecific,
        
        Bassinet,
        
        Blocked,
        
        Handicapped,
        
        BufferZone,
        
        ElectronicConnection,
        
        HandicappedFacilityAccess,
        
        Center,
        
        Toilet,
        
        Galley,
        
        Closet,
        
        Table,
        
        Bar,
        
        LuggageStorage,
        
        StairsToUpperDeck,
        
        Phone,
        
        RearFacingSeat,
        
        StorageSpace,
        
        UndesirableSeat,
        
        NotAllowedForInfant,
        
        SuitableForAdultWithInfant,
    }
}

#pragma warning restore 1591
