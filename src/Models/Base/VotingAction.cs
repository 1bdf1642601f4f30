namespace drarolix.Models.Base
{
    /// <summary>
    /// Five voting operations; GetDefinitions is zero and so the default value.
    /// </summary>
    public enum VotingAction
    {
        GetDefinitions,
        GetVotingStatus,
        GetVotingPositions,
        ProcessVotingOperation,
        GetCandidateProfile


    }
}
