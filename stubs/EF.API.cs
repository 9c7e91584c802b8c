// Stand-in for the maker's library EF.API, which this machine lacks. Program.cs only imports
// EF.API.Shell.Forms; Main sets the Windows taskbar's progress through EF.API.Taskbar, which has
// nothing to show outside Windows.
namespace EF.API.Shell.Forms
{
}

namespace EF.API.Taskbar
{
    public class TaskbarManager
    {
        public static readonly TaskbarManager Instance = new TaskbarManager();

        public void SetProgressValue(int currentValue, int maximumValue)
        {
        }
    }
}
