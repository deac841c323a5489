/*
 * Empty event mediator for the fox intro view; it adds no handlers.
 */
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

public class FoxIntroMediator : EventMediator 
{}
