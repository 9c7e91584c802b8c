/* Stand-in for the Windows API functions that the launcher imports (user32 GetSystemMenu and
 * EnableMenuItem, uxtheme SetWindowTheme, wininet InternetGetConnectedState). Built by the project
 * file into libwinapi.so and mapped to those DLL names by the dllmap entries of src/App.config. */
#include <ifaddrs.h>
#include <net/if.h>
#include <stddef.h>
#include <stdint.h>

/* There is no system menu here: any non-zero handle lets the launcher go on. */
void *GetSystemMenu(void *hWnd, int bRevert) { return (void *)1; }

int EnableMenuItem(void *hMenu, unsigned int item, unsigned int enable) { return 0; }

int SetWindowTheme(void *hWnd, const uint16_t *subAppName, const uint16_t *subIdList) { return 0; }

#define INTERNET_CONNECTION_LAN 0x02

/* Connected when a network interface other than loopback is up. */
int InternetGetConnectedState(int *description, int reserved)
{
    struct ifaddrs *list, *a;
    int connected = 0;
    if (getifaddrs(&list) == 0)
    {
        for (a = list; a != NULL; a = a->ifa_next)
            if ((a->ifa_flags & IFF_UP) && !(a->ifa_flags & IFF_LOOPBACK)) connected = 1;
        freeifaddrs(list);
    }
    if (description) *description = connected ? INTERNET_CONNECTION_LAN : 0;
    return connected;
}
