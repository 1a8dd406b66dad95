namespace Fenvato.Core.Domain.HotelRetailCommands
{
    /// <summary>
    /// #HOTELRETAILTESTON and #HOTELRETAILTESTOFF: recognised as the test provider command; the
    /// command only reports its state.
    /// </summary>
    public class TestProviderCommand : HotelRetailCommandBase
    {
        public override HotelRetailCommandType CommandType => HotelRetailCommandType.TestProvider;

        protected override string Prefix => "#HOTELRETAILTEST";

        protected override HotelRetailCommandBase CreateNew() => new TestProviderCommand();

        protected override void Execute()
        {
            IsSuccess = true;
            Message = State == HotelRetailCommandState.On ? "TEST PROVIDER ON" : "TEST PROVIDER OFF";
        }
    }
}
