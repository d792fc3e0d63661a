namespace PelveBex.EvilOfDarkness.Client
{
    // 입력을 전달 받는 쪽 (캐릭터)
    public interface IEntityInputReader
    {
        void SetInput(EntityUserInput input);
    }
}
