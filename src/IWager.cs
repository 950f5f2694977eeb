/// <summary>
/// The contract each bonus challenge meets: display text, a base stake, completion and activity
/// flags, evaluation, and listener removal.
/// </summary>
public interface IWager
{
    string Title { get; }

    string Description { get; }

    int BaseWagerAmount { get; }

    bool IsComplete { get; }

    bool IsActive { get; set; }

    string StatusString { get; }

    string RecommendedHat { get; }

    bool Evaluate();

    void DeRegisterListeners();
}
