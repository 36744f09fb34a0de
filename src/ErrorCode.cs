/// <summary>
/// Error codes of CG_CommonErrorResponse.errorCode whose tip text fills {0} from param1.
/// </summary>
public class ErrorCode {
    public const int ER_NotEnoughGold = 1008;
    public const int ER_NotEnoughVipGold = 1010;
}
