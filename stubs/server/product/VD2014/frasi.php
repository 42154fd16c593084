[
 "Every day a new surprise, I love it!",
 "The sweetest calendar on my phone.",
 "14 free games, what a gift!",
 "My girlfriend and I open it together every morning."
]
