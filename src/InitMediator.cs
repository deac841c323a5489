/*
 * Empty event mediator for the init view; it adds no handlers.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class InitMediator : EventMediator {
}
