namespace Fenvato.Core.Domain
{
    using System.ComponentModel;

    /// <summary>
    /// Types of recreation
    /// </summary>
    public enum RecreationType
    {
        /// <summary>
        /// Archery facilities at the hotel
        /// </summary>
        [Description("Archery")]
        Archery = 1,

        /// <summary>
        /// Badminton court facilities at the hotel
        /// </summary>
        [Description("Badminton court")]
        BadmintonCourt = 2,

        /// <summary>
        /// Baseball diamond facilities at the hotel
        /// </summary>
        [Description("Baseball diamond")]
        BaseballDiamond = 3,

        /// <summary>
        /// Basketball court facilities at the hotel
        /// </summary>
        [Description("Basketball court")]
        BasketballCourt = 4,

        /// <summary>
        /// Beach is onsite at the hotel
        /// </summary>
        [Description("Beach")]
        Beach = 5,

        /// <summary>
        /// Bike trail nearby hotel
        /// </summary>
        [Description("Bike trail")]
        BikeTrail = 6,

        /// <summary>
        /// Boating facilities nearby hotel
        /// </summary>
        [Description("Boating")]
        Boating = 7,

        /// <summary>
        /// Bocci court facilities at the hotel
        /// </summary>
        [Description("Bocci court")]
        BocciCourt = 8,

        /// <summary>
        /// Bowling alley facilities at the hotel
        /// </summary>
        [Description("Bowling alley")]
        BowlingAlley = 9,

        /// <summary>
        /// Hotel provides child care
        /// </summary>
        [Description("Children's program, onsite")]
        ChildrenSProgramOnsite = 10,

        /// <summary>
        /// Cricket pitch facilities at the hotel
        /// </summary>
        [Description("Cricket pitch")]
        CricketPitch = 12,

        /// <summary>
        /// Cross country skiing facilities at the hotel
        /// </summary>
        [Description("Cross country skiing")]
        CrossCountrySkiing = 13,

        /// <summary>
        /// Dart board facilities at the hotel
        /// </summary>
        [Description("Dart board")]
        DartBoard = 14,

        /// <summary>
        /// Downhill skiing facilities at the hotel
        /// </summary>
        [Description("Downhill skiing")]
        DownhillSkiing = 18,

        /// <summary>
        /// Health club has fitness equipment
        /// </summary>
        [Description("Equipment available in health club")]
        EquipmentAvailableInHealthClub = 19,

        /// <summary>
        /// Fishing can be done near the hotel
        /// </summary>
        [Description("Fishing")]
        Fishing = 20,

        /// <summary>
        /// Fitness center off-site is available at the hotel
        /// </summary>
        [Description("Fitness center off-site")]
        FitnessCenterOffSite = 21,

        /// <summary>
        /// Hotel has a fitness center on-site
        /// </summary>
        [Description("Fitness center on-site")]
        FitnessCenterOnSite = 23,

        /// <summary>
        /// Fly fishing can be done near the hotel
        /// </summary>
        [Description("Fly fishing")]
        FlyFishing = 25,

        /// <summary>
        /// Hotel has a football field
        /// </summary>
        [Description("Football field")]
        FootballField = 26,

        /// <summary>
        /// Golfing can be done at or near the hotel
        /// </summary>
        [Description("Golf")]
        Golf = 27,

        /// <summary>
        /// Hotel is next to a golf course
        /// </summary>
        [Description("Golf location (onsite/nearby)")]
        GolfLocationOnsiteNearby = 34,

        /// <summary>
        /// Hotel has a gym
        /// </summary>
        [Description("Gym")]
        Gym = 35,

        /// <summary>
        /// Health club is available at the hotel
        /// </summary>
        [Description("Health club")]
        HealthClub = 36,

        /// <summary>
        /// Hiking trail is near the hotel
        /// </summary>
        [Description("Hiking trail")]
        HikingTrail = 60,

        /// <summary>
        /// Hotel provides horse riding
        /// </summary>
        [Description("Horseback riding")]
        HorsebackRiding = 61,

        /// <summary>
        /// Hotel has indoor tennis courts
        /// </summary>
        [Description("Indoor tennis courts")]
        IndoorTennisCourts = 62,

        /// <summary>
        /// Hotel provides jet skiing
        /// </summary>
        [Description("Jet-ski")]
        JetSki = 63,

        /// <summary>
        /// Hotel has jogging trail
        /// </summary>
        [Description("Jogging trail")]
        JoggingTrail = 64,

        /// <summary>
        /// Kayaking facilities at the hotel
        /// </summary>
        [Description("Kayaking")]
        Kayaking = 65,

        /// <summary>
        /// Hotel is located next to a lake
        /// </summary>
        [Description("Lake")]
        Lake = 66,

        /// <summary>
        /// Miniature golf facilities at the hotel
        /// </summary>
        [Description("Miniature golf")]
        MiniatureGolf = 67,

        /// <summary>
        /// Hotel is located on a mountain biking trail
        /// </summary>
        [Description("Mountain biking trail")]
        MountainBikingTrail = 68,

        /// <summary>
        /// Hotel is located near ocean
        /// </summary>
        [Description("Ocean")]
        Ocean = 70,

        /// <summary>
        /// Hotel has outdoor tennis courts
        /// </summary>
        [Description("Outdoor tennis courts")]
        OutdoorTennisCourts = 71,

        /// <summary>
        /// Parasailing facilities at the hotel
        /// </summary>
        [Description("Parasailing")]
        Parasailing = 73,

        /// <summary>
        /// Hotel has playground
        /// </summary>
        [Description("Playground")]
        Playground = 74,

        /// <summary>
        /// Hotel has a pool
        /// </summary>
        [Description("Pool")]
        Pool = 75,

        /// <summary>
        /// 3 hole golf course near the hotel
        /// </summary>
        [Description("Putt putt golf")]
        PuttPuttGolf = 76,

        /// <summary>
        /// Racquetball court facilities at the hotel
        /// </summary>
        [Description("Racquetball court")]
        RacquetballCourt = 77,

        /// <summary>
        /// Fishing can be done in rivers near the hotel
        /// </summary>
        [Description("River")]
        River = 78,

        /// <summary>
        /// Hotel offers river rafting package
        /// </summary>
        [Description("River rafting")]
        RiverRafting = 79,

        /// <summary>
        /// Hotel facilitates sailing
        /// </summary>
        [Description("Sailing")]
        Sailing = 80,

        /// <summary>
        /// Hotel has sauna
        /// </summary>
        [Description("Sauna")]
        Sauna = 81,

        /// <summary>
        /// Scuba diving facilities at the hotel
        /// </summary>
        [Description("Scuba diving")]
        ScubaDiving = 82,

        /// <summary>
        /// Hotel has shopping facilities
        /// </summary>
        [Description("Shopping")]
        Shopping = 83,

        /// <summary>
        /// Hotel has skating rink
        /// </summary>
        [Description("Skating rink")]
        SkatingRink = 84,

        /// <summary>
        /// Hotel has a skeet shooting facility
        /// </summary>
        [Description("Skeet shooting")]
        SkeetShooting = 85,

        /// <summary>
        /// Hotel provides snorkeling
        /// </summary>
        [Description("Snorkeling")]
        Snorkeling = 86,

        /// <summary>
        /// Hotel has snow boarding facility
        /// </summary>
        [Description("Snow boarding")]
        SnowBoarding = 87,

        /// <summary>
        /// Hotel has a snow skiing facility
        /// </summary>
        [Description("Snow skiing")]
        SnowSkiing = 88,

        /// <summary>
        /// Hotel has a soccer field
        /// </summary>
        [Description("Soccer field")]
        SoccerField = 89,

        /// <summary>
        /// Solarium is available
        /// </summary>
        [Description("Solarium")]
        Solarium = 90,

        /// <summary>
        /// Hotel has spa facilities
        /// </summary>
        [Description("Spa")]
        Spa = 91,

        /// <summary>
        /// Hotel has a squash court
        /// </summary>
        [Description("Squash court")]
        SquashCourt = 92,

        /// <summary>
        /// Hotel has steam bath facility
        /// </summary>
        [Description("Steam bath")]
        SteamBath = 93,

        /// <summary>
        /// Hotel has tennis courts
        /// </summary>
        [Description("Tennis court")]
        TennisCourt = 94,

        /// <summary>
        /// Hotel has tubing facilties
        /// </summary>
        [Description("Tubing")]
        Tubing = 96,

        /// <summary>
        /// Hotel has velodrome facility
        /// </summary>
        [Description("Velodrome")]
        Velodrome = 97,

        /// <summary>
        /// Hotel has volleyball facilities
        /// </summary>
        [Description("Volleyball")]
        Volleyball = 98,

        /// <summary>
        /// Hotel has water skiing facilities
        /// </summary>
        [Description("Water-skiing")]
        WaterSkiing = 99,

        /// <summary>
        /// Hotel has a whirlpool
        /// </summary>
        [Description("Whirlpool")]
        Whirlpool = 100,

        /// <summary>
        /// Hotel offers windsurfing
        /// </summary>
        [Description("Windsurfing")]
        Windsurfing = 101,

        /// <summary>
        /// Hotel has driving range facility
        /// </summary>
        [Description("Driving range")]
        DrivingRange = 102,

        /// <summary>
        /// Camping facilities are available at the hotel
        /// </summary>
        [Description("Camping")]
        Camping = 103,

        /// <summary>
        /// Hotel has hot tub facility
        /// </summary>
        [Description("Hot tub")]
        HotTub = 104,

        /// <summary>
        /// Facilities are available for hunting at or near the hotel
        /// </summary>
        [Description("Hunting")]
        Hunting = 105,

        /// <summary>
        /// Hotel has indoor and outdoor connecting pool
        /// </summary>
        [Description("Indoor/outdoor connecting pool")]
        IndoorOutdoorConnectingPool = 106,

        /// <summary>
        /// Hotel has jacuzzi facility
        /// </summary>
        [Description("Jacuzzi")]
        Jacuzzi = 107,

        /// <summary>
        /// Hotel provides mountain climbing facility
        /// </summary>
        [Description("Mountain climbing")]
        MountainClimbing = 108,

        /// <summary>
        /// Facilities for nature preserve trails are available at the hotel
        /// </summary>
        [Description("Nature preserve trail")]
        NaturePreserveTrail = 109,

        /// <summary>
        /// Water activities can be done near hotel
        /// </summary>
        [Description("Water activities")]
        WaterActivities = 110,

        /// <summary>
        /// Hotel has billiards facility
        /// </summary>
        [Description("Billiards")]
        Billiards = 111,

        /// <summary>
        /// Rock climbing facility is available at or near the hotel
        /// </summary>
        [Description("Rock climbing")]
        RockClimbing = 112,

        /// <summary>
        /// Safris are available at or near the hotel
        /// </summary>
        [Description("Safari")]
        Safari = 113,

        /// <summary>
        /// Sports courts are available at the hotel
        /// </summary>
        [Description("Sports court onsite")]
        SportsCourtOnsite = 114,

        /// <summary>
        /// Hotel has sun tanning facility
        /// </summary>
        [Description("Sun tanning bed")]
        SunTanningBed = 115,

        /// <summary>
        /// Activity for catching waves and riding them towards the shore
        /// </summary>
        [Description("Surfing")]
        Surfing = 116,

        /// <summary>
        /// Hotel provides table tennis
        /// </summary>
        [Description("Table tennis")]
        TableTennis = 117,

        /// <summary>
        /// Hotel providing tasting wine service
        /// </summary>
        [Description("Wine tasting")]
        WineTasting = 118,

        /// <summary>
        /// Hotel has a winter sports facility
        /// </summary>
        [Description("Winter sports")]
        WinterSports = 119,

        /// <summary>
        /// Snow mobiling can be done at or near the hotel
        /// </summary>
        [Description("Snow mobiling")]
        SnowMobiling = 120,

        /// <summary>
        /// Hotel has teen programs
        /// </summary>
        [Description("Teen programs")]
        TeenPrograms = 121,

        /// <summary>
        /// Hotel has an indoor or enclosed pool
        /// </summary>
        [Description("Indoor pool")]
        IndoorPool = 122,

        /// <summary>
        /// Hotel has an outdoor pool
        /// </summary>
        [Description("Outdoor pool")]
        OutdoorPool = 123,

        /// <summary>
        /// Children Care
        /// </summary>
        [Description("Children's program, offsite")]
        ChildrenSProgramOffsite = 124,

        /// <summary>
        /// Hotel has children's program
        /// </summary>
        [Description("Children's program")]
        ChildrenSProgram = 125,

        /// <summary>
        /// Hotel offers animal watching for enthusiasts
        /// </summary>
        [Description("Animal watching")]
        AnimalWatching = 126,

        /// <summary>
        /// Bird watching can be done at or near the hotel
        /// </summary>
        [Description("Bird watching")]
        BirdWatching = 127,

        /// <summary>
        /// Hotel has boxing facilities
        /// </summary>
        [Description("Boxing")]
        Boxing = 128,

        /// <summary>
        /// Recreation is available in the hotel children's pool
        /// </summary>
        [Description("Children's pool")]
        ChildrenSPool = 129,

        /// <summary>
        /// Dancing facilities are available at the hotel
        /// </summary>
        [Description("Dancing")]
        Dancing = 130,

        /// <summary>
        /// Dog racing facilities are present near the hotel
        /// </summary>
        [Description("Dog racing")]
        DogRacing = 131,

        /// <summary>
        /// Hotel has fine dining facilities
        /// </summary>
        [Description("Fine dining")]
        FineDining = 132,

        /// <summary>
        /// Hotel has gambling facilities
        /// </summary>
        [Description("Gambling")]
        Gambling = 133,

        /// <summary>
        /// Hotel has a garden near it
        /// </summary>
        [Description("Garden")]
        Garden = 134,

        /// <summary>
        /// Facilities are available at the hotel for sightseeing by helicopter/airplane
        /// </summary>
        [Description("Helicopter/airplane sightseeing")]
        HelicopterAirplaneSightseeing = 135,

        /// <summary>
        /// Hotel has horse racing track near it for gambling
        /// </summary>
        [Description("Horse racing")]
        HorseRacing = 136,

        /// <summary>
        /// Ice skating can be done at or near the hotel
        /// </summary>
        [Description("Ice skating")]
        IceSkating = 137,

        /// <summary>
        /// Hotel offers karaoke service
        /// </summary>
        [Description("Karaoke")]
        Karaoke = 138,

        /// <summary>
        /// Museum/gallery viewing opportunities are present at or near the hotel
        /// </summary>
        [Description("Museum/gallery viewing")]
        MuseumGalleryViewing = 139,

        /// <summary>
        /// Hotel orgonizes nightclubs or has facilities for it
        /// </summary>
        [Description("Nightclubs")]
        Nightclubs = 140,

        /// <summary>
        /// Polo facilities are present at or near the hotel
        /// </summary>
        [Description("Polo")]
        Polo = 141,

        /// <summary>
        /// Hotel organizes sightseeing tours
        /// </summary>
        [Description("Sightseeing tours")]
        SightseeingTours = 142,

        /// <summary>
        /// Sports events organized at or near the hotel
        /// </summary>
        [Description("Sports events")]
        SportsEvents = 143,

        /// <summary>
        /// Sky diving is available near the hotel
        /// </summary>
        [Description("Skydiving")]
        Skydiving = 144,

        /// <summary>
        /// Hotel has sun bathing facilities
        /// </summary>
        [Description("Sunbathing")]
        Sunbathing = 145,

        /// <summary>
        /// Hotel has theatre facilities available
        /// </summary>
        [Description("Theatre")]
        Theatre = 146,

        /// <summary>
        /// Hotel has weightlifting facilities
        /// </summary>
        [Description("Weightlifting")]
        Weightlifting = 147,

        /// <summary>
        /// Wrestling facilities are present at or near the hotel
        /// </summary>
        [Description("Wrestling")]
        Wrestling = 148,

        /// <summary>
        /// Canoeing can be done at or near the hotel
        /// </summary>
        [Description("Canoeing")]
        Canoeing = 149,

        /// <summary>
        /// Hotel has up scale shopping facilities available
        /// </summary>
        [Description("Upscale shopping")]
        UpscaleShopping = 150,

        /// <summary>
        /// Hotel has outlet shopping facilities available
        /// </summary>
        [Description("Outlet shopping")]
        OutletShopping = 151,

        /// <summary>
        /// Hotel has antique shopping facilites available
        /// </summary>
        [Description("Antique shopping")]
        AntiqueShopping = 152,

        /// <summary>
        /// Indoor or outdoor activity such as an exercise facility
        /// </summary>
        [Description("Cardiovascular exercise")]
        CardiovascularExercise = 153,

        /// <summary>
        /// Bocce Court
        /// </summary>
        [Description("Bocce court")]
        BocceCourt = 154,
        /// <summary>
        /// Direct access to a beach
        /// </summary>
        [Description("Direct access to a beach")]
        DirectAccessToABeach = 155,
        /// <summary>
        /// Ski in/out facilities
        /// </summary>
        [Description("Ski in/out facilities")]
        SkiInOutFacilities = 156,
        /// <summary>
        /// Tennis professional
        /// </summary>
        [Description("Tennis professional")]
        TennisProfessional = 157,
        /// <summary>
        /// Extensive health club facilities
        /// </summary>
        [Description("Extensive health club")]
        ExtensiveHealthClub = 158,
        /// <summary>
        /// Limited health club facilities
        /// </summary>
        [Description("Limited health club")]
        LimitedHealthClub = 159,
        /// <summary>
        /// Diving
        /// </summary>
        [Description("Diving")]
        Diving = 160,
        /// <summary>
        /// Walking track
        /// </summary>
        [Description("Walking track")]
        WalkingTrack = 161,
        /// <summary>
        /// Bike rental
        /// </summary>
        [Description("Bike rental")]
        BikeRental = 162,
        /// <summary>
        /// Paddle court
        /// </summary>
        [Description("Paddle court")]
        PaddleCourt = 163,
        /// <summary>
        /// Boat Tours
        /// </summary>
        [Description("Boat tours")]
        BoatTours = 164,
        /// <summary>
        /// Kids golf academy
        /// </summary>
        [Description("Kids golf academy")]
        KidsGolfAcademy = 165,
        /// <summary>
        /// Kids beach club
        /// </summary>
        [Description("Kids beach club")]
        KidsBeachClub = 166,
        /// <summary>
        /// Kids equestrian club
        /// </summary>
        [Description("Kids equestrian club")]
        KidsEquestrianClub = 167,
        /// <summary>
        /// Massage services
        /// </summary>
        [Description("Massage services")]
        MassageServices = 168,
    }
}
