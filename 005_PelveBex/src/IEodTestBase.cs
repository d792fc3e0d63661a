/// <summary>
/// Test step contract with update checks, Next, Stop, a set-only Manager, an index and status
/// flags.
/// </summary>
public interface IEodTestBase
{
    void Reset();

    void UpdateCheckActivate();

    bool UpdateCheckDeactivate();

    void Next();

    void Stop();

    EodTestManager Manager { set; }

    int TestIndex { get; set; }

    bool WillBeTest { get; }

    bool Stopped { get; }
}
