namespace Keyboard.Core.Domain
{
    /// <summary>
    /// Marks an application service.
    /// </summary>
    public interface IApplicationService
    {
    }
}
