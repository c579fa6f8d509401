/* Stand-in for the native iOS UI that UIBinding calls: each function prints one line with its value. */
#include <stdio.h>

static void say(const char *line)
{
    fputs(line, stdout);
    fflush(stdout);
}

#define SAY(format, ...) do { char line[256]; snprintf(line, sizeof line, "[iOS UI] " format "\n", __VA_ARGS__); say(line); } while (0)

void _activateUIWithController(const char *controllerName) { SAY("activateUIWithController %s", controllerName); }
void _setHP(int count) { SAY("setHP %d", count); }
void _setMP(int count) { SAY("setMP %d", count); }
void _setCombo(int count) { SAY("setCombo %d", count); }
void _deactivateUI(void) { SAY("%s", "deactivateUI"); }
void _setCake(int cake) { SAY("setCake %d", cake); }
void _setCoin(int coin) { SAY("setCoin %d", coin); }
void _setTotalTimePlayed(float sec) { SAY("setTotalTimePlayed %g", sec); }
void _setStageCleared(const char *stage) { SAY("setStageCleared %s", stage); }
