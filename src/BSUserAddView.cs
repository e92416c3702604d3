/// <summary>
/// Adds nothing to BSAppScreenPageFormView; all form behavior comes from that base class.
/// </summary>
public class BSUserAddView : BSAppScreenPageFormView {
    
}
