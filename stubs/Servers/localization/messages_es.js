/* Stand-in for the outside internet: a small Spanish message table for a form validator. */
jQuery.extend(jQuery.validator.messages, {
  required: "Este campo es necesario.",
  email: "Escriba una dirección de correo válida.",
  number: "Escriba un número válido.",
  maxlength: jQuery.validator.format("No escriba más de {0} caracteres.")
});
