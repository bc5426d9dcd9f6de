/* Stand-in for the PDM's device driver, OmniPodInterface.dll: the connected PDM's log is the
   file named by the environment variable OMNIPOD_PDM_LOG; without it no PDM is connected. */
#include <stdlib.h>
#include <string.h>

char *GetOmniPodTextLog(void)
{
    const char *log = getenv("OMNIPOD_PDM_LOG");
    return strdup(log != NULL && *log != '\0' ? log : "NoPDM");
}
