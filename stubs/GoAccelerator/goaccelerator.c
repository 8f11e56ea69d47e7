/* Stand-in for the 3D sensor's accelerator program (outside software that runs beside the station program).
   LMI3DManager starts it from the path in AppConfig.LmiGoAccelerator, finds it by its process name and kills
   it to stop it. The sensor stand-in (stubs/Lmi3d.GoSdk) needs no accelerator, so this one only runs until
   it is killed. */
#include <stdio.h>
#include <unistd.h>

int main(void)
{
    printf("GoAccelerator stand-in running, pid %d\n", (int)getpid());
    fflush(stdout);
    /* Like a service it keeps no hold on the console or pipe of the program that started it. */
    freopen("/dev/null", "w", stdout);
    freopen("/dev/null", "w", stderr);
    for (;;)
        pause();
}
