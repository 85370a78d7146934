/*
 * user32 - STAND-IN for the Windows system library user32.dll, which does not exist here. The
 * program sends only TVM_SETITEM to hide a tree node's check box; there is no native tree view
 * under Mono, so the message has no receiver and SendMessage returns 0 (what Windows returns when
 * a message is not handled).
 */
#include <stdint.h>

intptr_t SendMessage(void* hWnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
	(void)hWnd; (void)msg; (void)wParam; (void)lParam;
	return 0;
}
