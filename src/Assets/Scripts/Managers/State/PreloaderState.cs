/// <summary>
/// This state has no UI or animation. Activation and deactivation both report completion
/// immediately, inside the call.
/// </summary>
public class PreloaderState : BaseStateClass
{
    /////////////////////////////////////////////////////////
    /// \name STATE METHODS
    /////////////////////////////////////////////////////////
    /// @{
    
    /*!
     * \brief Constructor: Executes before Awake
     */
    public PreloaderState() : base() { }
    
    /*!
     * \brief Notifies Script On Activate
     */
    public override void OnActivate()
    {
        if (OnActivateCompleteEvent != null)
        {
            OnActivateCompleteEvent();
        }
    }
    
    /*!
     * \brief Notifies Script On Deactivate
     */
    public override void OnDeactivate(System.Type nextTypeVal)
    {
        if (OnDeactivateCompleteEvent != null)
        {
            OnDeactivateCompleteEvent();
        }
    }
    
    /// @}
}
