namespace Fenvato.Core.Domain.HotelRetailCommands
{
    /// <summary>
    /// #HOTELRETAILTESTON and #HOTELRETAILTESTOFF: recognised as the test provider command; the
    /// test provider mode comes from the launch parameters, so the command changes nothing and
    /// does not succeed.
    /// </summary>
    public class TestProviderCommand : HotelRetailCommandBase
    {
        public override HotelRetailCommandType CommandType => HotelRetailCommandType.TestProvider;

        protected override string Prefix => "#HOTELRETAILTEST";

        protected override HotelRetailCommandBase CreateNew() => new TestProviderCommand();

        protected override void Execute()
        {
            Message = "TEST PROVIDER SETTING NOT AVAILABLE";
        }
    }
}
