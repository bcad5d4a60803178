/*
 * Lists the game states that this code reads from and passes to SM_Primary.
 */
using UnityEngine;

public enum PrimaryState { Title, AudioCheck, CreditsLogos, CreditsValdaNix, CreditsGarnono, CreditsEvtator, CreditsTed, Start, HowToPlay, TestSequence, Play, BigBomb, Emergency, End, Results, HappyHolidays }
