namespace PelveBex.EvilOfDarkness.Client
{
    // 입력을 만들어 내는 쪽 (키보드, 가상 조이스틱, 가상 버튼)
    public interface IEntityInputGenerator
    {
        /// <summary>
        /// Writes this frame's input into the shared record.
        /// </summary>
        void GetInput(EntityUserInput input);

        /// <summary>
        /// Clears this generator's own state into the record, so stale input is not sent again.
        /// </summary>
        void InitInput(EntityUserInput input);
    }
}
